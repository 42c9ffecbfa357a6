namespace FENVIVIA.EAI.WELBELOR.Entity.Constants
{
    /// <summary>
    /// Customer status codes as stored in CUSTOMER_PIN_INFO.CUSTOMER_STATUS_CODE (lookup table CUSTOMER_STATUS).
    /// NOT_REGISTERED is CUST_STATUS.NOT_REGISTERED; the others are the statuses of customers migrated from the
    /// old IVR and ATM PIN systems, numbered after the CUST_STATUS codes.
    /// </summary>
    public enum eCustomerStatus
    {
        CUST_STATUS_NOT_REGISTERED = (int)CUST_STATUS.NOT_REGISTERED,
        CUST_STATUS_ACTIVE = 6,
        CUST_STATUS_INACTIVE = 7,
        CUST_STATUS_IVR_BANKED_ONLY = 8,
        CUST_STATUS_IVR_BANKED_PHONE = 9,
        CUST_STATUS_BANKED_ONLY = 10,
        CUST_STATUS_ATM_BANKED_PHONE = 11,
        CUST_STATUS_ATM_ONLY = 12
    }
}
