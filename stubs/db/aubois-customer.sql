-- Stand-in for AUBOIS and the NCR OTP and TPIN services' stores: the mobile-number function the channel proxy calls
-- (appSettings WELBELOR_GET_MOBILE_NO_FUNC_NAME), the OTPs and TPINs the OTP and TPIN stand-ins keep, and the customers
-- of the customer, PIN, OTP and TPIN tests. Loaded after aubois.sql; loading it again resets its data.

-- The customer's mobile number followed by the one-letter code of its operator (the first letter of MOBILE_OPERATOR),
-- as ChannelProxyService.SMSAndProfile.cs getMobileNumberFromOIS reads it; only the number when the operator is not known; NULL
-- when the customer or the number is not known.
CREATE OR REPLACE FUNCTION GET_MOBILE_NO(p_cif varchar) RETURNS varchar AS $$
    SELECT MOBILE_NO || COALESCE(LEFT(MOBILE_OPERATOR, 1), '') FROM CUSTOMERS WHERE CIF = p_cif
$$ LANGUAGE sql;

-- The OTP stand-in's OTPs: the last one generated for an identity and module, with its expiry and status
-- (0 generated, 1 verified; UpdateOTPStatus sets any other code, the channel proxy sends 4 for a failed SMS).
DROP TABLE IF EXISTS OTPS;
CREATE TABLE OTPS (
    IDENTITY_NUMBER varchar(50) NOT NULL,
    MODULE_KEY varchar(50) NOT NULL,
    OTP varchar(20) NOT NULL,
    EXPIRES_ON timestamp NOT NULL,
    STATUS_CODE varchar(10) NOT NULL,
    UPDATED_ON timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
    PRIMARY KEY (IDENTITY_NUMBER, MODULE_KEY)
);

-- The TPIN stand-in's TPINs, one an identity, kept as the encrypted value the channel sent; status codes as the
-- channel proxy's mapTPINStatus reads them (0 active).
DROP TABLE IF EXISTS TPINS;
CREATE TABLE TPINS (
    IDENTITY_NUMBER varchar(50) PRIMARY KEY,
    RELATIONSHIP_NUM varchar(50),
    ENCRYPTED_PIN varchar(200) NOT NULL,
    STATUS_CODE varchar(10) NOT NULL,
    STATUS varchar(20) NOT NULL,
    UPDATED_ON timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);

-- Customers of the customer, PIN, OTP and TPIN tests (tests/CustomerPinTests.cs): retail, corporate, remedial.
INSERT INTO CUSTOMERS VALUES
    ('C6001', 'Test Retail PIN', NULL, 'R', 'N', 'RETAIL', '60006001', 'ZAIN', '286010100001', NULL),
    ('C6002', 'Test Corporate PIN', NULL, 'C', 'N', 'CORP', '60006002', 'OOREDOO', '286010100002', NULL),
    ('C6003', 'Test Remedial PIN', NULL, 'R', 'L', 'RETAIL', '60006003', 'STC', '286010100003', NULL),
    ('C6004', 'Test TPIN Holder', NULL, 'R', 'N', 'RETAIL', '60006004', 'ZAIN', '286010100004', NULL),
    ('C6005', 'Test Status Check', NULL, 'R', 'N', 'RETAIL', '60006005', 'ZAIN', '286010100005', NULL),
    ('C6006', 'Test PIN Update', NULL, 'R', 'N', 'RETAIL', '60006006', 'ZAIN', '286010100006', NULL);
INSERT INTO ACCOUNTS (ACCOUNT_NUMBER, CIF, ACCOUNT_TYPE, CURRENCY, BALANCE, BRANCH, JOINT_FLAG, OPENING_DATE) VALUES
    ('6001000001', 'C6001', 'CURRENT', 'KWD', 100.000, 'Head Office', 'N', DATE '2020-01-01'),
    ('6001000002', 'C6001', 'CURRENT', 'KWD', 100.000, 'Head Office', 'Y', DATE '2020-01-01'),
    ('6002000001', 'C6002', 'CURRENT', 'KWD', 100.000, 'Head Office', 'N', DATE '2020-01-01'),
    ('6003000001', 'C6003', 'CURRENT', 'KWD', 100.000, 'Head Office', 'N', DATE '2020-01-01'),
    ('6004000001', 'C6004', 'CURRENT', 'KWD', 100.000, 'Head Office', 'N', DATE '2020-01-01'),
    ('6005000001', 'C6005', 'CURRENT', 'KWD', 100.000, 'Head Office', 'N', DATE '2020-01-01'),
    ('6006000001', 'C6006', 'CURRENT', 'KWD', 100.000, 'Head Office', 'N', DATE '2020-01-01');
INSERT INTO CARDS (CARD_NUMBER, CIF, CARD_TYPE, PRODUCT, HOLDER_NAME, ACCOUNT_NUMBER, CURRENCY, EXPIRY_DATE) VALUES
    ('4000116001000001', 'C6001', 'DEBIT', 'VISA DEBIT', 'TEST RETAIL PIN', '6001000001', 'KWD', DATE '2029-01-31'),
    ('4000116001000002', 'C6001', 'DEBIT', 'VISA DEBIT', 'TEST RETAIL PIN', '6001000002', 'KWD', DATE '2029-01-31'),
    ('4000116002000001', 'C6002', 'DEBIT', 'VISA BUSINESS DEBIT', 'TEST CORPORATE PIN', '6002000001', 'KWD', DATE '2029-01-31'),
    ('4000116003000001', 'C6003', 'DEBIT', 'VISA DEBIT', 'TEST REMEDIAL PIN', '6003000001', 'KWD', DATE '2029-01-31');
