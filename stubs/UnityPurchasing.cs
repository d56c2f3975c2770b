// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it: every purchase and
// restore is answered unpaid, and nothing is handed on. Only a test's own call can set paid.
using System;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete, Pending,
    }

    public class Product
    {
        public string id;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public class StoreController
    {
        internal static bool paid;

        readonly IStoreListener listener;
        readonly string[] products;

        public StoreController(IStoreListener listener, params string[] products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(string productId) => Answer("purchase " + productId, productId);

        /// <summary>
        /// Hands on again every product the account owns: all of them when paid.
        /// </summary>
        public void RestoreTransactions() => Answer("restore", products);

        void Answer(string request, params string[] owned)
        {
            Console.WriteLine("store: " + request + (paid ? " paid" : " unpaid"));
            foreach (var id in paid ? owned : new string[0])
            {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = new Product { id = id } });
            }
        }
    }
}
