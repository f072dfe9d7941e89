// Stand-in for the Cafe Bazaar in-app billing plugin (store purchases): initialization and price
// loading succeed; a purchase or an inventory check answers "unpaid" unless a test has set the
// next answer with StoreHandler.SetNextAnswer.
using System;

namespace BazaarInAppBilling
{
    public class Purchase
    {
        public string productId;
    }

    public class StoreHandler
    {
        /// <summary>Error code of the default unpaid answer.</summary>
        public const int UnpaidErrorCode = 1;

        private static StoreHandler _instance;

        private static bool _nextPaid;
        private static int _nextErrorCode;
        private static string _nextProductId;

        /// <summary>Created on first access; Reset drops it.</summary>
        public static StoreHandler instance
        {
            get
            {
                if (_instance == null)
                    _instance = new StoreHandler();
                return _instance;
            }
        }

        public bool validatePurchases;

        /// <summary>
        /// Sets how the next Purchase or CheckInventory call answers; after that one answer it is
        /// unpaid again. Paid: onSuccess gets a Purchase with productId (default "product" + index).
        /// Not paid: onFail gets errorCode (0 means UnpaidErrorCode).
        /// </summary>
        public static void SetNextAnswer(bool paid, int errorCode = 0, string productId = null)
        {
            _nextPaid = paid;
            _nextErrorCode = errorCode;
            _nextProductId = productId;
        }

        /// <summary>Restores the unpaid answer and drops the instance.</summary>
        public static void Reset()
        {
            SetNextAnswer(false);
            _instance = null;
        }

        public void InitializeBillingService(Action<int, string> onFail, Action onSuccess)
        {
            onSuccess();
        }

        public void LoadProductPrices(Action<int, string> onFail, Action onSuccess)
        {
            onSuccess();
        }

        public void Purchase(int index, Action<int, string> onFail, Action<Purchase, int> onSuccess)
        {
            Answer(index, onFail, onSuccess);
        }

        public void CheckInventory(int index, Action<int, string> onFail, Action<Purchase, int> onSuccess)
        {
            Answer(index, onFail, onSuccess);
        }

        private static void Answer(int index, Action<int, string> onFail, Action<Purchase, int> onSuccess)
        {
            bool paid = _nextPaid;
            int errorCode = _nextErrorCode == 0 ? UnpaidErrorCode : _nextErrorCode;
            string productId = _nextProductId ?? "product" + index;
            SetNextAnswer(false);

            if (paid)
                onSuccess(new Purchase { productId = productId }, index);
            else
                onFail(errorCode, "unpaid");
        }
    }
}
