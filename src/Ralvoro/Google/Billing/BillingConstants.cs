/*
 * Enumerates Android dialog outcomes and Google purchase states for billing.
 */
namespace Ralvoro.Google.Billing 
{
    public enum AndroidDialogResult
    {
        YES, NO, RATED, REMIND, DECLINED, CLOSED
    }
    public enum GooglePurchaseState {
        PURCHASED, CANCELED, REFUNDED
    }
}
