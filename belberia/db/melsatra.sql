-- The production database the labels read (Melsatra/common.ini's connectionParameter names it):
-- zvarchi, a row per product code with its label fields.
-- The label job counts the fields of the row it reads, joined by '|': 14 for zfactory, zetateam and
-- 22 for the twelve label columns, so zetateam and zdisplay end in empty fields.

CREATE TABLE zvarchi (
    zcodart varchar(40) PRIMARY KEY,
    zdesart varchar(200),
    zeanum varchar(20),
    q1stampa varchar(10),
    q2stampa varchar(10),
    q3stampa varchar(10),
    q4stampa varchar(10),
    q5stampa varchar(10),
    nazione varchar(10),
    codice_evnenor varchar(20),
    taiwan_in_cina varchar(20),
    zdisplay varchar(200),
    zfactory varchar(40),
    zetateam varchar(40)
);

INSERT INTO zvarchi VALUES
    ('BF70', 'WB1 datalogger board', '8012345000017', '1', '1', '1', '1', '1', 'IT', '47110', '', 'WB1 datalogger|||||||||| ', 'DALMINE', 'PRODUZIONE|||||||||||| '),
    ('CF1C', 'WB1 C board', '8012345000024', '1', '1', '1', '1', '1', 'IT', '47120', '', 'WB1 C board|||||||||| ', 'DALMINE', 'PRODUZIONE|||||||||||| ');
