// Stand-in for the NCR OTP management service (IPasswordManagerService): generates an OTP for an identity and module,
// keeps it with its expiry and status in the aubois table OTPS, verifies the password given against it (compared as it
// comes: no decryption), answers and sets its status. The result is the error in the header: 0000 done, OTP0007 status
// found, OTP000n refused.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ServiceModel;
using FENVIVIA.EAI.Entity;
using FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService;

namespace ChannelProxy.StandIns
{
    public class PasswordManagerStandIn : IPasswordManagerService
    {
        private const string OK = "0000";
        private const string Generated = "0", Verified = "1";
        private static readonly Dictionary<string, string> statusNames = new Dictionary<string, string>
        {
            { Generated, "GENERATED" }, { Verified, "VERIFIED" }, { "4", "CANCELLED" }
        };

        public void GenerateOTPWithExpiry(ref Header header, out GenerateOTPResponseDTO OTPResponse, GenerateOTPRequestDTO OTPRequest)
        {
            OTPResponse = new GenerateOTPResponseDTO();
            int expirySeconds;
            if (string.IsNullOrEmpty(OTPRequest.IdentityNumber) || string.IsNullOrEmpty(OTPRequest.ModuleKey))
            {
                answer(header, "OTP0005", "Identity number or module is missing");
                return;
            }
            if (OTPRequest.digits < 1 || !int.TryParse(OTPRequest.ExpiryTimeSeconds, out expirySeconds))
            {
                answer(header, "OTP0006", "Digits or expiry is not valid");
                return;
            }
            string otp = "";
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[4];
                for (int i = 0; i < OTPRequest.digits; i++)
                {
                    random.GetBytes(bytes);
                    otp += (BitConverter.ToUInt32(bytes, 0) % 10).ToString();
                }
            }
            Db.Execute("INSERT INTO OTPS (IDENTITY_NUMBER, MODULE_KEY, OTP, EXPIRES_ON, STATUS_CODE) VALUES (@p0, @p1, @p2, LOCALTIMESTAMP + make_interval(secs => @p3), @p4) "
                + "ON CONFLICT (IDENTITY_NUMBER, MODULE_KEY) DO UPDATE SET OTP = EXCLUDED.OTP, EXPIRES_ON = EXCLUDED.EXPIRES_ON, STATUS_CODE = EXCLUDED.STATUS_CODE, UPDATED_ON = LOCALTIMESTAMP",
                OTPRequest.IdentityNumber, OTPRequest.ModuleKey, otp, (double)expirySeconds, Generated);
            OTPResponse.OTP = otp;
            answer(header, OK, "OTP generated");
        }

        // A generated OTP that has not expired, compared with the password given; once verified it is used up.
        public bool VerifyEncryptedOTPPassword(ref Header header, VerifyOTPRequestDTO verifyOTPRequest)
        {
            Dictionary<string, string> kept = find(verifyOTPRequest.IdentityNumber, verifyOTPRequest.ModuleKey);
            if (kept == null)
                return answer(header, "OTP0001", "OTP not found");
            if (kept["status_code"] != Generated)
                return answer(header, "OTP0004", "OTP is not active");
            if (kept["expired"] == "True")
                return answer(header, "OTP0003", "OTP expired");
            if (kept["otp"] != verifyOTPRequest.Password)
                return answer(header, "OTP0002", "Wrong OTP");
            setStatus(verifyOTPRequest.IdentityNumber, verifyOTPRequest.ModuleKey, Verified);
            return answer(header, OK, "OTP verified");
        }

        public void GetOTPStatus(ref Header header, out GetOTPStatusResponseDTO OTPStatusResponse, GetOTPStatusRequestDTO OTPStatusRequest)
        {
            OTPStatusResponse = new GetOTPStatusResponseDTO();
            Dictionary<string, string> kept = find(OTPStatusRequest.IdentityNumber, OTPStatusRequest.ModuleKey);
            if (kept == null)
            {
                answer(header, "OTP0001", "OTP not found");
                return;
            }
            string name;
            OTPStatusResponse.OTPStatusCode = kept["status_code"];
            OTPStatusResponse.OTPStatusDescription = statusNames.TryGetValue(kept["status_code"], out name) ? name : "";
            answer(header, "OTP0007", "OTP status found");
        }

        public void UpdateOTPStatus(ref Header header, UpdateOTPStatusRequestDTO OTPStatusRequest)
        {
            if (string.IsNullOrEmpty(OTPStatusRequest.OTPStatusCode))
                answer(header, "OTP0006", "Status code is missing");
            else if (setStatus(OTPStatusRequest.IdentityNumber, OTPStatusRequest.ModuleKey, OTPStatusRequest.OTPStatusCode))
                answer(header, OK, "OTP status updated");
            else
                answer(header, "OTP0001", "OTP not found");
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

        public void ReGenerateOTPWithExpiry(ref Header header, out GenerateOTPResponseDTO OTPResponse, GenerateOTPRequestDTO OTPRequest)
        {
            throw notOffered("ReGenerateOTPWithExpiry");
        }

        private static FaultException notOffered(string operation)
        {
            return new FaultException(operation + " is not called by the channel proxy and not offered by its stand-in");
        }

        private static Dictionary<string, string> find(string identityNumber, string moduleKey)
        {
            return Db.Row("SELECT OTP, STATUS_CODE, EXPIRES_ON < LOCALTIMESTAMP AS EXPIRED FROM OTPS WHERE IDENTITY_NUMBER = @p0 AND MODULE_KEY = @p1",
                identityNumber ?? "", moduleKey ?? "");
        }

        private static bool setStatus(string identityNumber, string moduleKey, string statusCode)
        {
            return Db.Execute("UPDATE OTPS SET STATUS_CODE = @p2, UPDATED_ON = LOCALTIMESTAMP WHERE IDENTITY_NUMBER = @p0 AND MODULE_KEY = @p1",
                identityNumber ?? "", moduleKey ?? "", statusCode);
        }

        // Sets the header's error; true when it is the success code.
        private static bool answer(Header header, string code, string description)
        {
            header.error = new Error { ErrorCode = code, ErrorDescription = description };
            return code == OK;
        }
    }
}
