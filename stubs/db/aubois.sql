-- Stand-in for AUBOIS, the OIS database of the bank's back office (PostgreSQL): the objects the channel proxy reads
-- and the data the OIS/FNS stand-in answers from. Loading it again resets the data.

DROP TABLE IF EXISTS DUAL CASCADE;
CREATE TABLE DUAL (DUMMY varchar(1));
INSERT INTO DUAL VALUES ('X');

DROP TABLE IF EXISTS CUSTOMERS CASCADE;
CREATE TABLE CUSTOMERS (
    CIF varchar(20) PRIMARY KEY,
    NAME_EN varchar(100) NOT NULL,
    NAME_AR varchar(100),
    RETAIL_CORPORATE_FLAG varchar(1) NOT NULL,   -- R retail, C corporate
    REMEDIAL_FLAG varchar(1) NOT NULL,           -- N normal, L remedial
    MARKET_SEGMENT_CODE varchar(10) NOT NULL,
    MOBILE_NO varchar(20),
    MOBILE_OPERATOR varchar(10),
    CIVIL_ID varchar(20),
    EMAIL varchar(100)
);
INSERT INTO CUSTOMERS VALUES
    ('C1001', 'Ahmad Ali', 'أحمد علي', 'R', 'N', 'RETAIL', '50001001', 'ZAIN', '280010100001', 'ahmad@example.com'),
    ('C1002', 'Gulf Trading Co', 'شركة الخليج التجارية', 'C', 'N', 'CORP', '50001002', 'OOREDOO', '280010100002', 'info@gulftrading.example.com'),
    ('C1003', 'Sara Nasser', 'سارة ناصر', 'R', 'L', 'RETAIL', '50001003', 'STC', '280010100003', 'sara@example.com'),
    ('C1004', 'Khaled Saad', 'خالد سعد', 'R', 'N', 'PRIVATE', '50001004', 'ZAIN', '280010100004', 'khaled@example.com');

-- The customer profile the channel proxy's Customer.GetCustomer() reads.
CREATE VIEW CUSTOMER_PROFILE AS
    SELECT CIF AS CUSTOMER_ID, CIF AS RELATIONSHIP_NUM, MARKET_SEGMENT_CODE AS CUSTOMER_TYPE_CODE, NAME_EN AS CUSTOMER_NAME
    FROM CUSTOMERS;

DROP TABLE IF EXISTS ACCOUNTS CASCADE;
CREATE TABLE ACCOUNTS (
    ACCOUNT_NUMBER varchar(20) PRIMARY KEY,
    CIF varchar(20) NOT NULL REFERENCES CUSTOMERS,
    ACCOUNT_TYPE varchar(20) NOT NULL,
    CURRENCY varchar(3) NOT NULL,
    BALANCE numeric(15,3) NOT NULL,
    BLOCKED_AMOUNT numeric(15,3) NOT NULL DEFAULT 0,
    STATUS varchar(10) NOT NULL DEFAULT 'ACTIVE',
    BRANCH varchar(50) NOT NULL,
    JOINT_FLAG varchar(1) NOT NULL DEFAULT 'N',
    OPENING_DATE date NOT NULL,
    IBAN varchar(34)
);
INSERT INTO ACCOUNTS VALUES
    ('1001001001', 'C1001', 'CURRENT', 'KWD', 1500.000, 0, 'ACTIVE', 'Head Office', 'N', DATE '2015-03-01', 'KW81FENV0000000000001001001001'),
    ('1001001002', 'C1001', 'SAVINGS', 'USD', 2500.000, 0, 'ACTIVE', 'Head Office', 'N', DATE '2016-05-10', 'KW81FENV0000000000001001001002'),
    ('1001001003', 'C1001', 'CURRENT', 'KWD', 800.000, 0, 'ACTIVE', 'Salmiya', 'Y', DATE '2019-01-15', 'KW81FENV0000000000001001001003'),
    ('1001002001', 'C1002', 'CURRENT', 'KWD', 50000.000, 1000.000, 'ACTIVE', 'Shuwaikh', 'N', DATE '2012-07-20', 'KW81FENV0000000000001001002001'),
    ('1001003001', 'C1003', 'CURRENT', 'KWD', 120.000, 0, 'ACTIVE', 'Jahra', 'N', DATE '2018-11-02', 'KW81FENV0000000000001001003001'),
    ('1001004001', 'C1004', 'CURRENT', 'KWD', 9000.000, 0, 'ACTIVE', 'Head Office', 'N', DATE '2020-02-02', 'KW81FENV0000000000001001004001');

-- Transactions of the last six months, every five days on each account (a credit on every third one), so that every
-- month, the current one included, has some; a brought-forward line first, so the history adds up to the balance.
DROP TABLE IF EXISTS ACCOUNT_TRANSACTIONS CASCADE;
CREATE TABLE ACCOUNT_TRANSACTIONS (
    ID serial PRIMARY KEY,
    ACCOUNT_NUMBER varchar(20) NOT NULL REFERENCES ACCOUNTS,
    TRAN_DATE date NOT NULL,
    AMOUNT numeric(15,3) NOT NULL,               -- negative: a debit
    DESCRIPTION varchar(100) NOT NULL,
    DESCRIPTION_AR varchar(100)
);
INSERT INTO ACCOUNT_TRANSACTIONS (ACCOUNT_NUMBER, TRAN_DATE, AMOUNT, DESCRIPTION, DESCRIPTION_AR)
SELECT a.ACCOUNT_NUMBER, d::date,
       CASE WHEN n % 3 = 0 THEN 60.000 ELSE -(10 + n % 7 * 5)::numeric(15,3) END,
       CASE WHEN n % 3 = 0 THEN 'SALARY CREDIT' ELSE 'POS PURCHASE ' || n END,
       CASE WHEN n % 3 = 0 THEN 'إيداع راتب' ELSE 'شراء نقاط بيع' END
FROM ACCOUNTS a,
     LATERAL (SELECT d, row_number() OVER (ORDER BY d) AS n
              FROM generate_series(CURRENT_DATE - 180, CURRENT_DATE, interval '5 days') AS d) s;
INSERT INTO ACCOUNT_TRANSACTIONS (ACCOUNT_NUMBER, TRAN_DATE, AMOUNT, DESCRIPTION, DESCRIPTION_AR)
SELECT a.ACCOUNT_NUMBER, CURRENT_DATE - 181, a.BALANCE - COALESCE(SUM(t.AMOUNT), 0), 'BALANCE BROUGHT FORWARD', 'رصيد مرحل'
FROM ACCOUNTS a LEFT JOIN ACCOUNT_TRANSACTIONS t ON t.ACCOUNT_NUMBER = a.ACCOUNT_NUMBER
GROUP BY a.ACCOUNT_NUMBER, a.BALANCE;

-- The CIF of an account (ChannelProxyService.SMSAndProfile.cs getCIFFromAcctFromOIS); NULL when there is no such account.
CREATE OR REPLACE FUNCTION GET_CIF(p_account varchar) RETURNS varchar AS $$
    SELECT CIF FROM ACCOUNTS WHERE ACCOUNT_NUMBER = p_account
$$ LANGUAGE sql;

-- Cards: CREDIT (BALANCE is what is owed), PREPAID (BALANCE is what is loaded; BIN 526789, see PREPAID_CARD_BINS) and
-- DEBIT (on ACCOUNT_NUMBER).
DROP TABLE IF EXISTS CARDS CASCADE;
CREATE TABLE CARDS (
    CARD_NUMBER varchar(19) PRIMARY KEY,
    CIF varchar(20) NOT NULL REFERENCES CUSTOMERS,
    CARD_TYPE varchar(10) NOT NULL,
    PRODUCT varchar(50) NOT NULL,
    HOLDER_NAME varchar(100) NOT NULL,
    ACCOUNT_NUMBER varchar(20) REFERENCES ACCOUNTS,
    CURRENCY varchar(3) NOT NULL,
    CREDIT_LIMIT numeric(15,3) NOT NULL DEFAULT 0,
    BALANCE numeric(15,3) NOT NULL DEFAULT 0,
    MIN_DUE numeric(15,3) NOT NULL DEFAULT 0,
    DUE_DATE date,
    EXPIRY_DATE date NOT NULL,
    STATUS varchar(10) NOT NULL DEFAULT 'ACTIVE'
);
INSERT INTO CARDS VALUES
    ('4455660000001001', 'C1001', 'CREDIT', 'VISA PLATINUM', 'AHMAD ALI', NULL, 'KWD', 3000.000, 750.000, 37.500, CURRENT_DATE + 20, DATE '2029-08-31', 'ACTIVE'),
    ('4455660000001002', 'C1004', 'CREDIT', 'VISA GOLD', 'KHALED SAAD', NULL, 'KWD', 1500.000, 0.000, 0.000, CURRENT_DATE + 20, DATE '2028-03-31', 'ACTIVE'),
    ('5267890000001001', 'C1001', 'PREPAID', 'TRAVEL PREPAID', 'AHMAD ALI', NULL, 'KWD', 0, 200.000, 0, NULL, DATE '2028-12-31', 'ACTIVE'),
    ('5267890000004001', 'C1004', 'PREPAID', 'TRAVEL PREPAID', 'KHALED SAAD', NULL, 'USD', 0, 50.000, 0, NULL, DATE '2027-06-30', 'ACTIVE'),
    ('4000110000001001', 'C1001', 'DEBIT', 'VISA DEBIT', 'AHMAD ALI', '1001001001', 'KWD', 0, 0, 0, NULL, DATE '2029-01-31', 'ACTIVE'),
    ('4000110000001003', 'C1001', 'DEBIT', 'VISA DEBIT', 'AHMAD ALI', '1001001003', 'KWD', 0, 0, 0, NULL, DATE '2029-01-31', 'ACTIVE'),
    ('4000110000002001', 'C1002', 'DEBIT', 'VISA BUSINESS DEBIT', 'GULF TRADING CO', '1001002001', 'KWD', 0, 0, 0, NULL, DATE '2027-09-30', 'ACTIVE'),
    ('4000110000003001', 'C1003', 'DEBIT', 'VISA DEBIT', 'SARA NASSER', '1001003001', 'KWD', 0, 0, 0, NULL, DATE '2028-05-31', 'ACTIVE');

-- The balance query of Web.config WELBELOR_GET_ACCOUNT_BALANCE_QUERY (ChannelProxyService.SMSAndProfile.cs getAccountBalanceFromOIS):
-- message id|account|currency|code|description|balance|CIF; code 00000, or OIS0002 for an unknown account.
CREATE OR REPLACE FUNCTION GET_ACCOUNT_BALANCE(p_message_id varchar, p_account varchar) RETURNS varchar AS $$
    SELECT COALESCE((SELECT p_message_id || '|' || ACCOUNT_NUMBER || '|' || CURRENCY || '|00000|OK|' || BALANCE || '|' || CIF
                     FROM ACCOUNTS WHERE ACCOUNT_NUMBER = p_account),
                    p_message_id || '|' || p_account || '||OIS0002|Account not found||')
$$ LANGUAGE sql;
