// Stand-in for the store's billing (in-app purchases), which is not here: every purchase answers
// unpaid. Only a test's own call may set pay, and then a purchase raises IAPProcess.Success.
namespace Stores
{
    public class IAPController
    {
        public static IAPController m_Instance = new IAPController();
        public bool pay;
        public string askedProductID;

        public void BuyProductID(string productId)
        {
            askedProductID = productId;
            if (pay) ApplicationEvent.IAPProcess.Success.Invoke();
        }
    }
}
