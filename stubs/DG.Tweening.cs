// Stand-in for DOTween: the scripts name its namespace and use nothing of it.
namespace DG.Tweening
{
}
