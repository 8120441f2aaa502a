// UIManager names these namespaces; nothing of them is used.
namespace Gameplay.UI.VictoryPopup
{
}

namespace Gameplay.UI.DefeatPopup
{
}
