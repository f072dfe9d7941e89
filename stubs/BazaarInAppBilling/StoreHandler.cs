// Stand-in for the Cafe Bazaar in-app billing plugin (store purchases): initialization and price
// loading succeed; a purchase or an inventory check answers "unpaid" unless a test has set the
// next answers with StoreHandler.SetNextAnswer.
using System;
using System.Collections.Generic;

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

        private static readonly Queue<(bool paid, int errorCode, string productId)> _answers =
            new Queue<(bool paid, int errorCode, string productId)>();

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
        /// Queues how the next Purchase or CheckInventory call answers; with none queued it is
        /// unpaid. Paid: onSuccess gets a Purchase with productId (default "product" + index).
        /// Not paid: onFail gets errorCode (0 means UnpaidErrorCode).
        /// </summary>
        public static void SetNextAnswer(bool paid, int errorCode = 0, string productId = null)
        {
            _answers.Enqueue((paid, errorCode, productId));
        }

        /// <summary>Drops the queued answers and the instance.</summary>
        public static void Reset()
        {
            _answers.Clear();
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
            (bool paid, int errorCode, string productId) = _answers.Count > 0 ? _answers.Dequeue() : (false, 0, null);
            errorCode = errorCode == 0 ? UnpaidErrorCode : errorCode;
            productId = productId ?? "product" + index;

            if (paid)
                onSuccess(new Purchase { productId = productId }, index);
            else
                onFail(errorCode, "unpaid");
        }
    }
}
