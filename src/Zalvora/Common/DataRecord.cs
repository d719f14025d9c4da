/*
 * Records whether the remove-ads purchase was made, kept in PlayerPrefs across starts.
 */
using UnityEngine;

namespace Zalvora.Common
{
    public class DataRecord : TSingleton<DataRecord>
    {
        private const string c_purchase = "PURCHASE_STATE";

        public bool HasPurchase()
        {
            return PlayerPrefs.GetInt(c_purchase, 0) == 1;
        }

        public void SetPurchaseState()
        {
            PlayerPrefs.SetInt(c_purchase, 1);
        }
    }
}
