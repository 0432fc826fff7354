-- The register of the production tests (collaudi): a row per registration of a unit (product
-- and serial number; a unit may be registered again), and the lists the Find dialog searches (products, customers, testers).
-- Column names as Melsatra.Collaudo.colNameCollaudi lists them.

CREATE TABLE prodotti (
    cod_prodotto varchar(40) PRIMARY KEY,
    descrizione varchar(200) NOT NULL DEFAULT ''
);

CREATE TABLE clienti (
    cod_cliente varchar(40) PRIMARY KEY,
    descrizione varchar(200) NOT NULL DEFAULT ''
);

CREATE TABLE collaudatori (
    cod_collaudatore varchar(40) PRIMARY KEY,
    descrizione varchar(200) NOT NULL DEFAULT ''
);

CREATE TABLE collaudi (
    cod_mercelogico_chiave varchar(40),
    cod_gruppo varchar(40),
    cod_prodotto varchar(40) NOT NULL,
    descrizione varchar(200),
    num_seriale varchar(40) NOT NULL,
    data_creazione varchar(20),
    commessa_ducati varchar(40),
    cliente varchar(40),
    applicazione varchar(100),
    firma_sw varchar(40),
    versione_sw varchar(40),
    revisione_hw varchar(40),
    data_collaudo varchar(20),
    note varchar(400),
    collaudatore varchar(40),
    cod_ub_manufacturing varchar(40),
    cor_ua_manufacturing varchar(40),
    linea_manufacturing varchar(40),
    macchina_manufacturing varchar(40),
    cassa_manufacturing varchar(40),
    locazione_cassa_manufacturing varchar(40),
    mezzanino_manufacturing varchar(40),
    locazione_mezzanino_manufacturing varchar(40),
    note_manufacturing varchar(400),
    cod_ril varchar(40),
    repair_counter varchar(10),
    last_collaudo varchar(20),
    matricola_config varchar(40),
    first_collaudo varchar(20),
    first_collaudatore varchar(40)
);

INSERT INTO prodotti VALUES
    ('TS-2X45', 'Tilt sensor, two axes, 45 degrees, CANopen'),
    ('TS-1X90', 'Tilt sensor, one axis, 90 degrees, J1939'),
    ('LAB3-CTRL', 'Tilt controller LAB3');
INSERT INTO clienti VALUES
    ('C001', 'Cranes Nord'),
    ('C002', 'Agri Lift');
INSERT INTO collaudatori VALUES
    ('T01', 'Bench 1 tester'),
    ('T02', 'Bench 2 tester');
