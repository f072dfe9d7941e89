// Stand-in for the Myket in-app billing plugin (store purchases): purchaseProduct does nothing
// (unpaid) unless a test has set the next answer with MyketIAB.SetNextAnswer(true); consumed
// product ids are kept in a list.
using System;
using System.Collections.Generic;

namespace MyketPlugin
{
    public class MyketPurchase
    {
        public string productId;
    }

    public static class MyketIAB
    {
        /// <summary>Raised by a paid purchaseProduct with a MyketPurchase for that id.</summary>
        public static event Action<MyketPurchase> purchaseSucceededEvent;

        /// <summary>Ids passed to consumeProduct since the last Reset, oldest first.</summary>
        public static readonly List<string> ConsumedProducts = new List<string>();

        private static bool _nextPaid;

        public static void init(string key)
        {
        }

        public static void purchaseProduct(string id)
        {
            bool paid = _nextPaid;
            _nextPaid = false;
            if (paid && purchaseSucceededEvent != null)
                purchaseSucceededEvent(new MyketPurchase { productId = id });
        }

        public static void consumeProduct(string id)
        {
            ConsumedProducts.Add(id);
        }

        /// <summary>Sets whether the next purchaseProduct is paid; after that one call it is unpaid again.</summary>
        public static void SetNextAnswer(bool paid)
        {
            _nextPaid = paid;
        }

        /// <summary>Restores unpaid, clears the consumed ids and removes every event handler.</summary>
        public static void Reset()
        {
            _nextPaid = false;
            ConsumedProducts.Clear();
            purchaseSucceededEvent = null;
        }
    }
}
