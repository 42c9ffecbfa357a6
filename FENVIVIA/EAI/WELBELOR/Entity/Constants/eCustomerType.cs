namespace FENVIVIA.EAI.WELBELOR.Entity.Constants
{
    /// <summary>
    /// Customer type codes (lookup table CUSTOMER_TYPE). The registered types are CUST_TYPE's codes 1-5;
    /// a customer with no CUSTOMER_PIN_INFO row is answered with type 0.
    /// </summary>
    public enum eCustomerType
    {
        CUST_NOT_REGISTERED = 0
    }
}
