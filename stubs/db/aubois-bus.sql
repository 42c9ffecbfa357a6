-- Stand-in for the WELBELOR bus's SMS gateway records in AUBOIS: every SMS the bus stand-in accepted (SEND_SMS_RQ),
-- for a test or a person to read. Loading it again empties it.
DROP TABLE IF EXISTS SENT_SMS;
CREATE TABLE SENT_SMS (
    ID serial PRIMARY KEY,
    TO_ADDR varchar(30) NOT NULL,
    BODY varchar(1000),
    LOCALE varchar(20),
    SENT_ON timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);
