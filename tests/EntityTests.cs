/*
 * Exercises the customer PIN entity, the card SAF entity and the transaction logger directly
 * against the database, with no service in between. Each test makes its own keys with NewId or a
 * random record id, so rows left by earlier runs never match its lookups. Every test writes a row,
 * reads it back, changes it through the entity's update call and reads it again to see the stored
 * effect.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using FENVIVIA.EAI.Entity.Log;
using FENVIVIA.EAI.Log;
using FENVIVIA.EAI.WELBELOR.Entity;
using FENVIVIA.EAI.WELBELOR.Entity.MW.CardSAF;
using Xunit;

namespace ChannelProxy.Tests
{
    // The entities of 003 and the transaction log against the ncrods database that scripts/prepare.sh loads.
    public class EntityTests
    {
        /// <summary>
        /// Appends twelve hex digits of a fresh GUID to the prefix, so "PIN" gives a 15-character
        /// key; the "N" format has no hyphens, so the substring holds only hex digits.
        /// </summary>
        private static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        [Fact]
        public void CustomerPINInfo_AddGetRecordsUpdate()
        {
            string identity = NewId("PIN");
            // GetRecords answers null, not an empty array, when no row matches, which is why the
            // fresh identity is checked with Assert.Null.
            Assert.Null(new CustomerPINInfo { IDENTITY_NUMBER = identity }.GetRecords());

            // The date fields are strings: one holds the SQL expression GETDATE() and the other a
            // literal timestamp, which the check below parses back to the same moment.
            CustomerPINInfo info = new CustomerPINInfo
            {
                IDENTITY_NUMBER = identity,
                CUST_TYPE_CODE = ((int)CUST_TYPE.NEW).ToString(),
                PIN_TYPE_CODE = ((int)PIN_TYPE.NONE).ToString(),
                CUSTOMER_STATUS_CODE = ((int)CUST_STATUS.OTP_GENERATED).ToString(),
                LAST_PIN_GENERATION_DATE = "GETDATE()",
                LAST_PIN_CHANGE_DATE = "2026-12-01 10:30:00"
            };
            Assert.True(info.Add());

            CustomerPINInfo stored = Assert.Single(new CustomerPINInfo { IDENTITY_NUMBER = identity }.GetRecords());
            // The read adds description fields, so the codes written from CUST_TYPE.NEW and
            // CUST_STATUS.OTP_GENERATED come back as those names.
            Assert.Equal("NEW", stored.CUST_TYPE_CODE_DESC);
            Assert.Equal("OTP_GENERATED", stored.CUSTOMER_STATUS_CODE_DESC);
            // A newly added row reports three available IVR retries.
            Assert.Equal("3", stored.AVAILABLE_IVR_RETRIES);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), DateTime.Parse(stored.LAST_PIN_CHANGE_DATE));

            // The update sends only the identity, the new status and UTILIZED_IVR_RETRIES + 1,
            // which the test expects to be applied as an increment of the stored column rather
            // than kept as text.
            Assert.True(new CustomerPINInfo
            {
                IDENTITY_NUMBER = identity,
                CUSTOMER_STATUS_CODE = ((int)CUST_STATUS.OTP_VERIFIED).ToString(),
                UTILIZED_IVR_RETRIES = "UTILIZED_IVR_RETRIES + 1"
            }.Update());
            stored = Assert.Single(new CustomerPINInfo { IDENTITY_NUMBER = identity }.GetRecords());
            Assert.Equal("OTP_VERIFIED", stored.CUSTOMER_STATUS_CODE_DESC);
            // With one retry used, the available count falls from 3 to 2.
            Assert.Equal("2", stored.AVAILABLE_IVR_RETRIES);
        }

        [Fact]
        public void CustomerPINInfo_RowWithUnknownCodeIsNotShown()
        {
            string identity = NewId("PIN");
            // PIN_TYPE_CODE 99 has no known code, and the added row must then be left out of
            // GetRecords, so the lookup answers null just as for a missing identity.
            Assert.True(new CustomerPINInfo { IDENTITY_NUMBER = identity, CUST_TYPE_CODE = "3", PIN_TYPE_CODE = "99", CUSTOMER_STATUS_CODE = "1" }.Add());
            Assert.Null(new CustomerPINInfo { IDENTITY_NUMBER = identity }.GetRecords());
        }

        [Fact]
        public void CardSAF_AddStoresThePaymentAndFailedRetriesCount()
        {
            string transId = NewId("T");
            // A random id from 1000 upward keeps this row apart from those of earlier runs, since
            // updateStatus and GetCCSAFRecord find the row by recordid.
            int recordId = new Random().Next(1000, int.MaxValue);
            cardSAF saf = new cardSAF
            {
                trans_id = transId,
                service_code = "5010",
                trans_status = "N",
                fld01 = "CIF001",
                is_processed = "N",
                last_retry_time = DateTime.Now.ToShortTimeString(),
                recordid = recordId,
                retry_count = 0
            };
            Assert.True(saf.Add());
            // GetCCSAFRecords answers many rows, so the one with this trans_id is picked out.
            cardSAF stored = saf.GetCCSAFRecords().Single(r => r.trans_id == transId);
            Assert.Equal("CIF001", stored.fld01);
            Assert.Equal(recordId, stored.recordid);

            // Each failed retry adds one to the stored count that NI_SAF_MAX_RETRY_COUNT bounds.
            Assert.True(saf.updateStatus(recordId, eCCSAFStatus.N));
            // retry_count starts at 0, so two failed updates leave it at 2 while is_processed
            // stays N.
            Assert.True(saf.updateStatus(recordId, eCCSAFStatus.N));
            stored = saf.GetCCSAFRecord(recordId);
            Assert.Equal(2, stored.retry_count);
            Assert.Equal("N", stored.is_processed);
        }

        [Fact]
        public void TransactionLogger_AddUpdateAndFind()
        {
            string session = NewId("S");
            TransactionLogger logger = new TransactionLogger();
            TransactionLog log = new TransactionLog { MESSAGE_ID = NewId("M"), SERVICE_CODE = "TEST_SVC", NETWORK_SESSION_ID = session };
            // addtoTranLog stores the request elements and fills LOG_ID through the ref parameter;
            // that same object, now carrying LOG_ID, is later passed to updateTranLog.
            logger.addtoTranLog(ref log, new[] { new XElement("IntAccountNumber", "1001") }.ToList());
            Assert.NotNull(log.LOG_ID);

            log.ERROR_CODE = "0000";
            logger.updateTranLog(ref log, new[] { new XElement("IntBalance", "12.500") }.ToList());

            TransactionLog filter = new TransactionLog { SERVICE_CODE = "TEST_SVC", NETWORK_SESSION_ID = session };
            // Passing true makes getTransactions include the request and response messages, so
            // both logged values can be found in them.
            TransactionLog found = Assert.Single(logger.getTransactions(ref filter, true));
            Assert.Equal("0000", found.ERROR_CODE);
            Assert.Contains("1001", found.REQUEST_MESSAGE);
            Assert.Contains("12.500", found.RESPONSE_MESSAGE);

            found.RESERVED200_7 = "Y";
            Assert.True(found.UpdateLog());
            // With false the messages are left out, so REQUEST_MESSAGE comes back null even though
            // the row holds one.
            TransactionLog[] again = logger.getTransactions(ref filter, false);
            Assert.Equal("Y", Assert.Single(again).RESERVED200_7);
            Assert.Null(again[0].REQUEST_MESSAGE);

            filter = new TransactionLog { NETWORK_SESSION_ID = NewId("S") };
            // An unknown session gives an empty array rather than null, unlike
            // CustomerPINInfo.GetRecords.
            Assert.Empty(logger.getTransactions(ref filter, false));
        }
    }
}
