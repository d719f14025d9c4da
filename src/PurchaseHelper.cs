/*
 * Exposes, through a Unity singleton, whether a purchase is recorded, asking DataRecord on every
 * read.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Zalvora.Common;

[TMonoSingleton("[Tools]/PurchaseHelper")]
public class PurchaseHelper : TMonoSingleton<PurchaseHelper> {
    #region Properties

    public bool HasPurchased => DataRecord.S.HasPurchase();

    #endregion
}
