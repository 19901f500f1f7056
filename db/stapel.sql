-- stapel.sql: demo data of batch posting (J5): batch 100 with good, faulty and future-dated lines; fixed-asset settings of firm 1.
INSERT INTO an19_einstellung (i_firmid, d_letzte_kalk, si_abschluss) VALUES (1, NULL, 0) ON CONFLICT (i_firmid) DO NOTHING;
INSERT INTO fibu_stapelart (i_stapel_refid, i_firm_refid, c_name, si_automatik, si_wiederkehrend) VALUES (100, 1, 'Demo-Import', 0, 0);
INSERT INTO fibu_stapel (i_firm_refid, i_stapel_refid, c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text) VALUES
	(1, 100, 'AR-2', current_date, 10000, 4400, 238.00, 'Rechnung Müller'),
	(1, 100, 'BA-1', current_date, 1200, 10000, 238.00, 'Zahlung Müller'),
	(1, 100, 'ER-2', current_date, 6000, 70000, 119.00, 'Rechnung Schulze'),
	(1, 100, 'AR-3', current_date, 10000, 9999, 50.00, 'Erlöskonto fehlt'),
	(1, 100, 'AR-4', current_date + 7, 10000, 4400, 80.00, 'Rechnung nächste Woche');
