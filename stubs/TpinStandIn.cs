// Stand-in for the NCR TPIN management service (ITPINManagementService): keeps one TPIN an identity in the aubois table
// TPINS, as the encrypted value the channel sent (compared as it comes: no decryption), with the status codes the
// channel proxy's mapTPINStatus reads. The result is the error in the header: 0000 done, TPIN000n refused.
using System.Collections.Generic;
using System.ServiceModel;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement;

namespace ChannelProxy.StandIns
{
    public class TpinManagementStandIn : ITPINManagementService
    {
        private const string OK = "0000";
        private const string ActiveCode = "0", Active = "ACTIVE";

        // A new TPIN, or a new value for the identity's TPIN; active either way.
        public bool GenerateEncryptedTPIN(ref Header header, string IdentityNumber, string encryptedPIN, string RelationShipNum)
        {
            if (string.IsNullOrEmpty(IdentityNumber) || string.IsNullOrEmpty(encryptedPIN))
                return answer(header, "TPIN0003", "Identity number or PIN is missing");
            Db.Execute("INSERT INTO TPINS (IDENTITY_NUMBER, RELATIONSHIP_NUM, ENCRYPTED_PIN, STATUS_CODE, STATUS) VALUES (@p0, @p1, @p2, @p3, @p4) "
                + "ON CONFLICT (IDENTITY_NUMBER) DO UPDATE SET RELATIONSHIP_NUM = EXCLUDED.RELATIONSHIP_NUM, ENCRYPTED_PIN = EXCLUDED.ENCRYPTED_PIN, "
                + "STATUS_CODE = EXCLUDED.STATUS_CODE, STATUS = EXCLUDED.STATUS, UPDATED_ON = LOCALTIMESTAMP",
                IdentityNumber, RelationShipNum, encryptedPIN, ActiveCode, Active);
            return answer(header, OK, "TPIN generated");
        }

        public bool VerifyEncryptedTPIN(ref Header header, string IdentityNumber, string encryptedPIN)
        {
            Dictionary<string, string> kept = find(IdentityNumber);
            if (kept == null)
                return answer(header, "TPIN0001", "TPIN not found");
            if (kept["encrypted_pin"] != encryptedPIN)
                return answer(header, "TPIN0002", "Wrong TPIN");
            return answer(header, OK, "TPIN verified");
        }

        public bool ChangeEncryptedTPIN(ref Header header, string IdentityNumber, string newEncryptedPIN)
        {
            if (string.IsNullOrEmpty(newEncryptedPIN))
                return answer(header, "TPIN0003", "New PIN is missing");
            if (!Db.Execute("UPDATE TPINS SET ENCRYPTED_PIN = @p1, UPDATED_ON = LOCALTIMESTAMP WHERE IDENTITY_NUMBER = @p0", IdentityNumber ?? "", newEncryptedPIN))
                return answer(header, "TPIN0001", "TPIN not found");
            return answer(header, OK, "TPIN changed");
        }

        public void CheckTPINStatus(ref Header header, out string tPINStatus, out string tPINStatusCode, string IdentityNumber)
        {
            Dictionary<string, string> kept = find(IdentityNumber);
            tPINStatus = kept == null ? null : kept["status"];
            tPINStatusCode = kept == null ? null : kept["status_code"];
            if (kept == null)
                answer(header, "TPIN0001", "TPIN not found");
            else
                answer(header, OK, "TPIN status found");
        }

        // Not called by the channel proxy.
        public string GetData(int value)
        {
            throw notOffered("GetData");
        }

        public CompositeType GetDataUsingDataContract(CompositeType composite)
        {
            throw notOffered("GetDataUsingDataContract");
        }

        public bool ChangeAndVerifyEncryptedTPIN(ref Header header, string IdentityNumber, string encryptedPIN, string newEncryptedPIN)
        {
            throw notOffered("ChangeAndVerifyEncryptedTPIN");
        }

        public bool BlockTPIN(ref Header header, string IdentityNumber)
        {
            throw notOffered("BlockTPIN");
        }

        public bool BlockMigratedTPIN(ref Header header, string IdentityNumber)
        {
            throw notOffered("BlockMigratedTPIN");
        }

        public bool ResetTPIN(ref Header header, string IdentityNumber)
        {
            throw notOffered("ResetTPIN");
        }

        private static FaultException notOffered(string operation)
        {
            return new FaultException(operation + " is not called by the channel proxy and not offered by its stand-in");
        }

        private static Dictionary<string, string> find(string identityNumber)
        {
            return Db.Row("SELECT ENCRYPTED_PIN, STATUS_CODE, STATUS FROM TPINS WHERE IDENTITY_NUMBER = @p0", identityNumber ?? "");
        }

        // Sets the header's error; true when it is the success code.
        private static bool answer(Header header, string code, string description)
        {
            header.error = new Error { ErrorCode = code, ErrorDescription = description };
            return code == OK;
        }
    }
}
