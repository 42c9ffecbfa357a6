/*
 * Three enums give explicit numbers to a customer's status, a customer's type and a kind of PIN.
 * CUST_STATUS and CUST_TYPE start at 1, so their default value 0 names no member, while PIN_TYPE
 * names 0 as NONE.
 */
using FENVIVIA.EAI.WELBELOR.Entity.CustomerProduct.Cards;
using System.Xml.Serialization;

namespace FENVIVIA.EAI.WELBELOR.Entity
{
    public enum CUST_STATUS
    {
        OTP_GENERATED = 1,
        OTP_VERIFIED = 2,
        PIN = 3,
        NOT_REGISTERED = 4,
        PRR_GENERATED = 5
    }

    public enum CUST_TYPE
    {
        MIGRATED = 1,
        NEW_WITH_PIN = 2,
        NEW = 3,
        EASY_BANKING = 4,
        TPIN = 5
    }

    public enum PIN_TYPE
    {
        NONE = 0,
        TPIN = 1,
        TEMP_PIN = 2,
        SPIN = 3,
        OTP = 4
    }
}
