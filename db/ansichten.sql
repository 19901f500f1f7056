-- Tables of the views (master data tables, account balances, search directories) with demo rows; included by db/fibu.sql.
CREATE TABLE fibu_buchtext (i_firm_refid integer NOT NULL, si_nr smallint NOT NULL, c_text text NOT NULL, PRIMARY KEY (i_firm_refid, si_nr));
CREATE TABLE fibu_steuerart (si_steuerart smallint PRIMARY KEY, c_name text NOT NULL);
CREATE TABLE fibu_steuerklasse (si_klasse smallint PRIMARY KEY, c_name text NOT NULL);
CREATE TABLE fibu_steuersatz (si_schluessel smallint PRIMARY KEY, c_name text NOT NULL, n_satz numeric(5,2) NOT NULL,
	si_steuerart smallint REFERENCES fibu_steuerart, si_klasse smallint REFERENCES fibu_steuerklasse, d_gueltig_ab date);
CREATE TABLE fibu_waehrung (c_waehrung varchar(3) PRIMARY KEY, c_name text NOT NULL, si_nachkomma smallint DEFAULT 2);
CREATE TABLE fibu_kurs (c_waehrung varchar(3) REFERENCES fibu_waehrung, d_kurs date NOT NULL, n_kurs numeric(12,6) NOT NULL,
	PRIMARY KEY (c_waehrung, d_kurs));
CREATE TABLE fibu_zahlziel (i_firm_refid integer NOT NULL, si_nr smallint NOT NULL, c_name text NOT NULL, si_skontotage smallint,
	n_skonto numeric(5,2), si_nettotage smallint, PRIMARY KEY (i_firm_refid, si_nr));
CREATE TABLE fibu_bankverbindung (i_firm_refid integer NOT NULL, si_nr smallint NOT NULL, c_bank text NOT NULL, c_iban text,
	c_bic text, i_konto integer, PRIMARY KEY (i_firm_refid, si_nr));
CREATE TABLE fibu_customizer (c_schluessel text PRIMARY KEY, c_wert text, c_beschreibung text);
CREATE TABLE fibu_einmalkonto (i_refid serial PRIMARY KEY, i_firm_refid integer NOT NULL, c_kontoart varchar(2) NOT NULL,
	c_name text NOT NULL, c_strasse text, c_plz text, c_ort text);
CREATE TABLE fibu_bank (c_land varchar(2) NOT NULL, c_blz text NOT NULL, c_bic text, c_name text NOT NULL, c_ort text,
	PRIMARY KEY (c_land, c_blz));
CREATE TABLE fibu_plz (c_land varchar(2) NOT NULL, c_plz text NOT NULL, c_ort text NOT NULL, PRIMARY KEY (c_land, c_plz, c_ort));
-- derived from the G/L accounts and their booking lines; rebuilt by the reorganisation (action 455)
CREATE TABLE fibu_kontosaldo (i_firm_refid integer NOT NULL, i_konto integer NOT NULL, n_soll numeric(15,2) NOT NULL,
	n_haben numeric(15,2) NOT NULL, n_saldo numeric(15,2) NOT NULL, d_reorg timestamp DEFAULT now(), PRIMARY KEY (i_firm_refid, i_konto));

INSERT INTO fibu_buchtext VALUES (1, 1, 'Barverkauf'), (1, 2, 'Bankgebühren'), (1, 3, 'Miete'), (1, 4, 'Zahlungseingang');
INSERT INTO fibu_steuerart VALUES (1, 'Umsatzsteuer'), (2, 'Vorsteuer'), (3, 'innergemeinschaftlicher Erwerb');
INSERT INTO fibu_steuerklasse VALUES (0, 'steuerfrei'), (1, 'voller Steuersatz'), (2, 'ermäßigter Steuersatz');
INSERT INTO fibu_steuersatz VALUES (1, 'USt 19 %', 19, 1, 1, '2007-01-01'), (2, 'USt 7 %', 7, 1, 2, '1983-07-01'),
	(3, 'VSt 19 %', 19, 2, 1, '2007-01-01'), (4, 'VSt 7 %', 7, 2, 2, '1983-07-01'), (5, 'steuerfrei', 0, 1, 0, '1968-01-01');
INSERT INTO fibu_waehrung VALUES ('EUR', 'Euro', 2), ('CHF', 'Schweizer Franken', 2), ('USD', 'US-Dollar', 2);
INSERT INTO fibu_kurs VALUES ('CHF', '2024-01-02', 0.930000), ('CHF', '2024-07-01', 0.965000), ('USD', '2024-01-02', 1.095000),
	('USD', '2024-07-01', 1.072000);
INSERT INTO fibu_zahlziel VALUES (1, 1, 'sofort netto', 0, 0, 0), (1, 2, '10 Tage 2 % Skonto, 30 Tage netto', 10, 2, 30),
	(1, 3, '60 Tage netto', 0, 0, 60);
INSERT INTO fibu_bankverbindung VALUES (1, 1, 'Sparkasse Demo', 'DE02120300000000202051', 'BYLADEM1001', 1200);
INSERT INTO fibu_customizer VALUES ('Startseite', '1', 'Startseite beim Programmstart zeigen'),
	('Suchfeld', '1', 'Suchfeld im Menüband zeigen'), ('Belegnummer', 'fortlaufend', 'Vergabe der Belegnummern');
INSERT INTO fibu_einmalkonto (i_firm_refid, c_kontoart, c_name, c_strasse, c_plz, c_ort) VALUES
	(1, 'DE', 'Barkunde Meier', 'Hauptstraße 1', '10115', 'Berlin'), (1, 'KE', 'Handwerker Schmidt', 'Ringweg 4', '80331', 'München');
INSERT INTO fibu_bank VALUES ('DE', '12030000', 'BYLADEM1001', 'Deutsche Kreditbank', 'Berlin'),
	('DE', '37040044', 'COBADEFFXXX', 'Commerzbank', 'Köln'), ('CH', '00230', 'UBSWCHZH80A', 'UBS Switzerland', 'Zürich');
INSERT INTO fibu_plz VALUES ('DE', '10115', 'Berlin'), ('DE', '50667', 'Köln'), ('DE', '80331', 'München'), ('CH', '8001', 'Zürich');
