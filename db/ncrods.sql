-- NCRODS: the channel proxy's own database (PostgreSQL). Safe to load again: it only creates what is missing.

-- The given SQL is written for SQL Server and calls getdate().
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp AS $$ SELECT LOCALTIMESTAMP $$ LANGUAGE sql;

CREATE TABLE IF NOT EXISTS PIN_TYPE (
    TYPE_CODE varchar(10) PRIMARY KEY,
    TYPE_CODE_DESC varchar(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS CUSTOMER_TYPE (
    TYPE_CODE varchar(10) PRIMARY KEY,
    TYPE_CODE_DESC varchar(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS CUSTOMER_STATUS (
    STATUS_CODE varchar(10) PRIMARY KEY,
    STATUS_CODE_DESC varchar(100) NOT NULL
);

-- One row for every code of the enums PIN_TYPE, CUST_TYPE and CUST_STATUS (003 Entity/Customer.cs).
INSERT INTO PIN_TYPE VALUES ('0', 'NONE'), ('1', 'TPIN'), ('2', 'TEMP_PIN'), ('3', 'SPIN'), ('4', 'OTP')
    ON CONFLICT DO NOTHING;
INSERT INTO CUSTOMER_TYPE VALUES ('1', 'MIGRATED'), ('2', 'NEW_WITH_PIN'), ('3', 'NEW'), ('4', 'EASY_BANKING'), ('5', 'TPIN')
    ON CONFLICT DO NOTHING;
INSERT INTO CUSTOMER_STATUS VALUES ('1', 'OTP_GENERATED'), ('2', 'OTP_VERIFIED'), ('3', 'PIN'), ('4', 'NOT_REGISTERED'), ('5', 'PRR_GENERATED')
    ON CONFLICT DO NOTHING;

CREATE TABLE IF NOT EXISTS CUSTOMER_PIN_INFO (
    ID serial PRIMARY KEY,
    IDENTITY_NUMBER varchar(50) NOT NULL,
    CUST_TYPE_CODE varchar(10),
    PIN_TYPE_CODE varchar(10),
    CUSTOMER_STATUS_CODE varchar(10),
    MAX_IVR_RETRIES int,
    UTILIZED_IVR_RETRIES int NOT NULL DEFAULT 0,
    LAST_PIN_CHANGE_DATE timestamp,
    LAST_PIN_ENTRY_DATE timestamp,
    LAST_SUCCESFUL_AUTH_DATE timestamp,
    LAST_PIN_GENERATION_DATE timestamp,
    LAST_STATUS_UPDATE_DATE timestamp,
    CREATED_BY varchar(50),
    CREATED_ON timestamp,
    UPDATED_BY varchar(50),
    UPDATED_ON timestamp,
    IS_DELETED int NOT NULL DEFAULT 0,
    DELETED_BY varchar(50),
    DELETED_ON timestamp,
    AUTHORIZED_BY varchar(50),
    AUTHORIZED_ON timestamp
);

-- SMS texts; !FIELD1 is replaced by the OTP.
CREATE TABLE IF NOT EXISTS SMS_TEMPLATE (
    TEMPLATE_ID varchar(50) PRIMARY KEY,
    MESSAGE_ENG varchar(500) NOT NULL
);

-- Card bill payments that the bus refused, kept for a later retry (cardSAF).
CREATE TABLE IF NOT EXISTS SAF_BILL_PAYMENT (
    row_num serial,
    trans_id varchar(50),
    service_code varchar(10),
    trans_status varchar(10),
    fld01 varchar(200), fld02 varchar(200), fld03 varchar(200), fld04 varchar(200), fld05 varchar(200),
    fld06 varchar(200), fld07 varchar(200), fld08 varchar(200), fld09 varchar(200), fld10 varchar(200),
    fld11 varchar(200), fld12 varchar(200), fld13 varchar(200), fld14 varchar(200), fld15 varchar(200),
    is_processed varchar(20),
    last_retry_time varchar(50),
    original_icm_date varchar(20),
    original_icm_stan varchar(50),
    recordid int NOT NULL,
    retry_count int NOT NULL DEFAULT 0,
    created_on timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);

-- One row an operation (TransactionLog): the channel's header, the service code, the result and the internal message.
CREATE TABLE IF NOT EXISTS TRANSACTION_LOG (
    LOG_ID bigserial PRIMARY KEY,
    MESSAGE_ID varchar(50),
    MODULE_ID varchar(50),
    SERVICE_CODE varchar(50),
    NETWORK_ID varchar(50),
    NETWORK_MESSAGE_ID varchar(100),
    NETWORK_SESSION_ID varchar(100),
    IP varchar(50),
    USER_ID varchar(50),
    CUSTOMER_ID varchar(50),
    ACCOUNT_NUMBER varchar(50),
    CREDIT_CARD_NUMBER varchar(50),
    DEBIT_CARD_NUMBER varchar(50),
    CONSUMER_NUMBER varchar(50),
    MOBILE_NO varchar(50),
    ERROR_CODE varchar(50),
    RESERVED50_1 varchar(50), RESERVED50_2 varchar(50), RESERVED50_3 varchar(50), RESERVED50_4 varchar(50),
    RESERVED50_5 varchar(50), RESERVED50_6 varchar(50), RESERVED50_7 varchar(50), RESERVED50_8 varchar(50),
    RESERVED200_1 varchar(200), RESERVED200_2 varchar(200), RESERVED200_3 varchar(200), RESERVED200_4 varchar(200),
    RESERVED200_5 varchar(200), RESERVED200_6 varchar(200), RESERVED200_7 varchar(200),
    REQUEST_MESSAGE text,
    RESPONSE_MESSAGE text,
    CREATED_ON timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
    UPDATED_ON timestamp
);

-- The OTP texts that SMSDefaultInfo names (Body_Locale_<lang>, <ModuleKey>_Body_Locale_<lang>).
INSERT INTO SMS_TEMPLATE VALUES
    ('OTP_EN', 'Your one-time password is !FIELD1. Do not share it with anyone.'),
    ('OTP_AR', 'رمز التحقق لمرة واحدة هو !FIELD1. لا تشاركه مع أحد.'),
    ('OTP_TPIN_EN', 'Your one-time password to set your telephone PIN is !FIELD1. Do not share it with anyone.'),
    ('OTP_TPIN_AR', 'رمز التحقق لتعيين الرقم السري الهاتفي هو !FIELD1. لا تشاركه مع أحد.')
    ON CONFLICT DO NOTHING;

-- The customer statuses of eCustomerStatus (003 Constants/eCustomerStatus.cs) that CheckCustomerStatus compares: those of
-- the customers migrated from the old IVR and ATM PIN systems (NOT_REGISTERED is 4 above).
INSERT INTO CUSTOMER_STATUS VALUES ('6', 'ACTIVE'), ('7', 'INACTIVE'), ('8', 'IVR_BANKED_ONLY'), ('9', 'IVR_BANKED_PHONE'),
    ('10', 'BANKED_ONLY'), ('11', 'ATM_BANKED_PHONE'), ('12', 'ATM_ONLY')
    ON CONFLICT DO NOTHING;
