-- Stand-in for AUBOIS, the OIS database: the card transactions and statements of the cards in aubois.sql (CARDS),
-- which the OIS stand-in's card inquiries answer from (stubs/OisStandIn.Cards.cs). Loading it again resets the data.

-- A debit card with a 19-digit number (CARD_NUMBER takes 19): GetCustomerCards matches a card on characters 1-4
-- and 11-16 of its number, which a 16-digit number does not have.
INSERT INTO CARDS VALUES
    ('4000110000004001001', 'C1004', 'DEBIT', 'VISA DEBIT', 'KHALED SAAD', '1001004001', 'KWD', 0, 0, 0, NULL, DATE '2029-04-30', 'ACTIVE')
ON CONFLICT (CARD_NUMBER) DO UPDATE SET STATUS = 'ACTIVE';

-- The transactions of the credit and prepaid cards. STATEMENT_DATE is the statement that billed a transaction (one a
-- month, on its last day); NULL: the current period, not billed yet. BILLING_AMOUNT is in the card's currency and adds
-- to what is owed (a payment or a prepaid load is negative), so the sum of a card's amounts is its CARDS.BALANCE for a
-- credit card and minus it for a prepaid one.
DROP TABLE IF EXISTS CARD_TRANSACTIONS CASCADE;
CREATE TABLE CARD_TRANSACTIONS (
    ID serial PRIMARY KEY,
    CARD_NUMBER varchar(19) NOT NULL REFERENCES CARDS,
    STATEMENT_DATE date,
    TRAN_DATE date NOT NULL,
    POST_DATE date NOT NULL,
    TRAN_TYPE varchar(1) NOT NULL,               -- P purchase, C payment or load, F fee or interest
    DESCRIPTION varchar(100) NOT NULL,
    CURRENCY varchar(3) NOT NULL,                -- the transaction's own currency
    AMOUNT numeric(15,3) NOT NULL,               -- in CURRENCY
    BILLING_AMOUNT numeric(15,3) NOT NULL
);

-- s1: the previous statement (end of last month), s2: the one before; current-period dates stay within this month.
INSERT INTO CARD_TRANSACTIONS (CARD_NUMBER, STATEMENT_DATE, TRAN_DATE, POST_DATE, TRAN_TYPE, DESCRIPTION, CURRENCY, AMOUNT, BILLING_AMOUNT)
SELECT t.card, CASE t.stmt WHEN 1 THEN s1 WHEN 2 THEN s2 END, t.tran_date, LEAST(t.tran_date + 1, CURRENT_DATE),
       t.tran_type, t.description, t.currency, t.amount, t.billing
FROM (SELECT (date_trunc('month', CURRENT_DATE) - interval '1 day')::date AS s1,
             (date_trunc('month', CURRENT_DATE) - interval '1 month' - interval '1 day')::date AS s2,
             GREATEST(date_trunc('month', CURRENT_DATE)::date, CURRENT_DATE - 5) AS cur) d,
     LATERAL (VALUES
        ('4455660000001001', 2, s2 - 20, 'P', 'GROCERY MART', 'KWD', 250.000, 250.000),
        ('4455660000001001', 2, s2 - 10, 'P', 'AIRLINE TICKETS', 'KWD', 150.000, 150.000),
        ('4455660000001001', 1, s1 - 25, 'C', 'PAYMENT THANK YOU', 'KWD', -400.000, -400.000),
        ('4455660000001001', 1, s1 - 20, 'P', 'ONLINE STORE NEW YORK', 'USD', 330.000, 100.000),
        ('4455660000001001', 1, s1 - 12, 'P', 'ELECTRONICS SHOP', 'KWD', 480.000, 480.000),
        ('4455660000001001', 1, s1, 'F', 'FINANCE CHARGES', 'KWD', 20.000, 20.000),
        ('4455660000001001', NULL, cur, 'P', 'RESTAURANT', 'KWD', 45.000, 45.000),
        ('4455660000001001', NULL, LEAST(cur + 2, CURRENT_DATE), 'P', 'FUEL STATION', 'KWD', 105.000, 105.000),
        ('4455660000001002', 1, s1 - 15, 'P', 'HOTEL BOOKING', 'KWD', 200.000, 200.000),
        ('4455660000001002', 1, s1 - 3, 'C', 'PAYMENT THANK YOU', 'KWD', -200.000, -200.000),
        ('5267890000001001', 1, s1 - 20, 'C', 'CARD LOAD', 'KWD', -300.000, -300.000),
        ('5267890000001001', 1, s1 - 8, 'P', 'DUTY FREE', 'KWD', 60.000, 60.000),
        ('5267890000001001', NULL, cur, 'P', 'HOTEL LONDON', 'GBP', 52.000, 20.000),
        ('5267890000001001', NULL, cur, 'P', 'TAXI', 'KWD', 20.000, 20.000),
        ('5267890000004001', 1, s1 - 10, 'C', 'CARD LOAD', 'USD', -50.000, -50.000)
     ) AS t(card, stmt, tran_date, tran_type, description, currency, amount, billing);

-- Each statement of a card: the balance brought forward, the period's payments, purchases and fees, the new balance.
CREATE OR REPLACE VIEW CARD_STATEMENTS AS
SELECT p.CARD_NUMBER, p.STATEMENT_DATE,
       COALESCE(SUM(t.BILLING_AMOUNT) FILTER (WHERE t.STATEMENT_DATE < p.STATEMENT_DATE), 0)::numeric(15,3) AS PREVIOUS_BALANCE,
       COALESCE(-SUM(t.BILLING_AMOUNT) FILTER (WHERE t.STATEMENT_DATE = p.STATEMENT_DATE AND t.TRAN_TYPE = 'C'), 0)::numeric(15,3) AS PAYMENT_CREDITS,
       COALESCE(SUM(t.BILLING_AMOUNT) FILTER (WHERE t.STATEMENT_DATE = p.STATEMENT_DATE AND t.TRAN_TYPE = 'P'), 0)::numeric(15,3) AS NEW_TRANSACTIONS,
       COALESCE(SUM(t.BILLING_AMOUNT) FILTER (WHERE t.STATEMENT_DATE = p.STATEMENT_DATE AND t.TRAN_TYPE = 'F'), 0)::numeric(15,3) AS FEE_AND_INTEREST,
       COALESCE(SUM(t.BILLING_AMOUNT) FILTER (WHERE t.STATEMENT_DATE <= p.STATEMENT_DATE), 0)::numeric(15,3) AS NEW_BALANCE
FROM (SELECT DISTINCT CARD_NUMBER, STATEMENT_DATE FROM CARD_TRANSACTIONS WHERE STATEMENT_DATE IS NOT NULL) p
JOIN CARD_TRANSACTIONS t ON t.CARD_NUMBER = p.CARD_NUMBER
GROUP BY p.CARD_NUMBER, p.STATEMENT_DATE;

-- A card as the OIS reports it: what is available (credit: the limit less what is owed; prepaid: what is loaded),
-- what the current period has added so far, and its latest statement.
CREATE OR REPLACE VIEW CARD_DETAILS AS
SELECT c.CARD_NUMBER, c.CIF, c.CARD_TYPE, c.PRODUCT, c.HOLDER_NAME, COALESCE(c.ACCOUNT_NUMBER, '') AS ACCOUNT_NUMBER,
       c.CURRENCY, c.CREDIT_LIMIT, c.BALANCE, c.MIN_DUE, TO_CHAR(c.DUE_DATE, 'DD/MM/YYYY') AS DUE_DATE, c.STATUS,
       (CASE c.CARD_TYPE WHEN 'PREPAID' THEN c.BALANCE ELSE c.CREDIT_LIMIT - c.BALANCE END)::numeric(15,3) AS AVAILABLE,
       (SELECT COALESCE(SUM(t.BILLING_AMOUNT), 0) FROM CARD_TRANSACTIONS t
        WHERE t.CARD_NUMBER = c.CARD_NUMBER AND t.STATEMENT_DATE IS NULL)::numeric(15,3) AS PENDING,
       TO_CHAR(s.STATEMENT_DATE, 'DD/MM/YYYY') AS STATEMENT_DATE, s.PREVIOUS_BALANCE, s.PAYMENT_CREDITS, s.NEW_TRANSACTIONS,
       s.FEE_AND_INTEREST, s.NEW_BALANCE
FROM CARDS c
LEFT JOIN LATERAL (SELECT * FROM CARD_STATEMENTS cs WHERE cs.CARD_NUMBER = c.CARD_NUMBER
                   ORDER BY cs.STATEMENT_DATE DESC LIMIT 1) s ON true;
