-- fibu.sql: PostgreSQL schema of Fibu (core tables, change protocol, privilege view, demo data); owners' parts at the end
\set ON_ERROR_STOP 1
SET client_min_messages = warning;
DROP SCHEMA IF EXISTS public CASCADE;
CREATE SCHEMA public;
DROP SCHEMA IF EXISTS syssql CASCADE;
CREATE SCHEMA syssql;

CREATE TABLE fibu_firma (i_firm_refid integer PRIMARY KEY, c_name text, i_personen_refid integer, si_land smallint,
	c_verzeichnis text, si_ohne_fibu smallint DEFAULT 0, si_mit_opos smallint DEFAULT 0, si_mit_kore smallint DEFAULT 0,
	si_mit_anbu smallint DEFAULT 0, d_bebuchbar_bis date, si_rebu_version smallint DEFAULT 0, c_kontenrahmen text);
CREATE TABLE fibu_benutzer (c_benutzer text PRIMARY KEY, c_name text, si_aktiv smallint DEFAULT 0, d_aktiv timestamp);
CREATE TABLE fibu_menu_erteilt (c_benutzer text, i_aktion integer, PRIMARY KEY (c_benutzer, i_aktion));
CREATE TABLE fibu_option (c_benutzer text, i_option integer, n_wert numeric, PRIMARY KEY (c_benutzer, i_option));
CREATE TABLE fibu_systemdatum (c_parameter text PRIMARY KEY, c_wert text);
CREATE TABLE fibu_konto (i_firm_refid integer, i_konto integer, c_kuerzel text, c_name text, c_kontoart text,
	si_klasse smallint, c_archiv text, PRIMARY KEY (i_firm_refid, i_konto));
CREATE TABLE fibu_stapelart (i_stapel_refid integer PRIMARY KEY, i_firm_refid integer, c_name text, si_automatik smallint DEFAULT 0,
	si_wiederkehrend smallint DEFAULT 0, c_belegnr text, d_letzte_kalk date, c_gesperrt text);
CREATE TABLE fibu_stapel (i_refid serial PRIMARY KEY, i_firm_refid integer, i_stapel_refid integer, c_urbelegid text, d_beleg date,
	i_konto integer, i_gegenkonto integer, n_betrag numeric, c_text text, si_geprueft smallint DEFAULT 0);
CREATE TABLE fibu_belegzeile (i_buchungsnr serial PRIMARY KEY, i_firm_refid integer, c_belegnr text, d_beleg date, i_konto integer,
	i_gegenkonto integer, n_betrag numeric, c_text text, i_stapel_refid integer, d_erfasst timestamp DEFAULT now(), c_benutzer text);
CREATE TABLE fibu_freiwert (i_firm_refid integer, si_index smallint, c_name text, si_flags smallint DEFAULT 0, PRIMARY KEY (i_firm_refid, si_index));
CREATE TABLE fibu_belegfreiwert (i_buchungsnr integer, si_index smallint, c_wert text, PRIMARY KEY (i_buchungsnr, si_index));
CREATE TABLE fibu_bendefreport (i_firm_refid integer, i_report_refid integer, c_name text, i_aktion integer);
CREATE TABLE an19_einstellung (i_firmid integer PRIMARY KEY, d_letzte_kalk date, si_abschluss smallint DEFAULT 0);

CREATE TABLE fibu_pt_konto (i_pt_refid serial, d_zeit timestamp DEFAULT now(), c_benutzer text DEFAULT current_user, c_aktion text, c_alt text, c_neu text);
CREATE TABLE fibu_pt_belegzeile (i_pt_refid serial, d_zeit timestamp DEFAULT now(), c_benutzer text DEFAULT current_user, c_aktion text, c_alt text, c_neu text);
CREATE TABLE fibu_pt_stapel (i_pt_refid serial, d_zeit timestamp DEFAULT now(), c_benutzer text DEFAULT current_user, c_aktion text, c_alt text, c_neu text);
CREATE TABLE fibu_pt_benutzer (i_pt_refid serial, d_zeit timestamp DEFAULT now(), c_benutzer text DEFAULT current_user, c_aktion text, c_alt text, c_neu text);

CREATE VIEW syssql.systabauth AS
	SELECT upper(table_name) AS ttname, grantee::text AS grantee, 'Y'::text AS selectauth
	FROM information_schema.table_privileges WHERE privilege_type = 'SELECT';

INSERT INTO fibu_firma VALUES (1, 'Demo GmbH', 1, 1, '/tmp/fibu/', 0, 0, 0, 0,
	(date_trunc('year', now()) + interval '1 year - 1 day')::date, 0, 'skr03');
INSERT INTO fibu_benutzer (c_benutzer, c_name) VALUES ('demo', 'Demo-Benutzer');
INSERT INTO fibu_menu_erteilt SELECT 'demo', g FROM generate_series(1, 999) g;
INSERT INTO fibu_option VALUES ('demo', 10, 1), ('demo', 20, 1);
INSERT INTO fibu_konto VALUES (1, 1000, 'KASSE', 'Kasse', 'KO', 1, NULL), (1, 1200, 'BANK', 'Bank', 'KO', 1, NULL),
	(1, 4400, 'ERLOESE', 'Erlöse', 'KO', 4, NULL), (1, 6000, 'AUFWAND', 'Aufwand', 'KO', 3, NULL),
	(1, 10000, 'MUELLER', 'Müller', 'DE', 1, NULL), (1, 70000, 'SCHULZE', 'Schulze', 'KE', 2, NULL);
INSERT INTO fibu_belegzeile (i_firm_refid, c_belegnr, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text, c_benutzer) VALUES
	(1, 'AR-1', current_date - 10, 10000, 4400, 1190.00, 'Rechnung Müller', 'demo'),
	(1, 'ER-1', current_date - 8, 6000, 70000, 595.00, 'Rechnung Schulze', 'demo'),
	(1, 'KA-1', current_date - 5, 1000, 10000, 1190.00, 'Zahlung Müller', 'demo');
INSERT INTO fibu_stapelart VALUES (1, 1, 'Monatsbuchungen', 0, 1, 'ST-1', NULL, NULL);
INSERT INTO fibu_stapel (i_firm_refid, i_stapel_refid, c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text) VALUES
	(1, 1, 'ST-1', current_date + 20, 6000, 1200, 250.00, 'Miete'),
	(1, 1, 'ST-1', current_date + 20, 6000, 1000, 40.00, 'Porto');

CREATE FUNCTION fibu_protokoll() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
	EXECUTE format('INSERT INTO %I (c_aktion, c_alt, c_neu) VALUES ($1, $2, $3)', TG_ARGV[0])
		USING left(TG_OP, 1), CASE WHEN TG_OP <> 'INSERT' THEN row_to_json(OLD)::text END,
			CASE WHEN TG_OP <> 'DELETE' THEN row_to_json(NEW)::text END;
	RETURN NULL;
END $$;
CREATE TRIGGER tr_pt_konto AFTER INSERT OR UPDATE OR DELETE ON fibu_konto FOR EACH ROW EXECUTE FUNCTION fibu_protokoll('fibu_pt_konto');
CREATE TRIGGER tr_pt_belegzeile AFTER INSERT OR UPDATE OR DELETE ON fibu_belegzeile FOR EACH ROW EXECUTE FUNCTION fibu_protokoll('fibu_pt_belegzeile');
CREATE TRIGGER tr_pt_stapel AFTER INSERT OR UPDATE OR DELETE ON fibu_stapel FOR EACH ROW EXECUTE FUNCTION fibu_protokoll('fibu_pt_stapel');
-- not on si_aktiv/d_aktiv: the activity refresh every minute is no change of the user
CREATE TRIGGER tr_pt_benutzer AFTER INSERT OR UPDATE OF c_benutzer, c_name OR DELETE ON fibu_benutzer FOR EACH ROW EXECUTE FUNCTION fibu_protokoll('fibu_pt_benutzer');

\ir stapel.sql
\ir ansichten.sql
\ir auswertung.sql
\ir suche.sql
