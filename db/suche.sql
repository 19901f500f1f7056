-- Search part of the schema's demo data: free values of booking lines (Zusatz 1 "Projekt" active, Zusatz 2 inactive);
-- "Nord" on the firm's first booking line, "Süd" on the next two.
INSERT INTO fibu_freiwert (i_firm_refid, si_index, c_name, si_flags) VALUES (1, 1, 'Projekt', 1), (1, 2, 'Kostenstelle', 0);
INSERT INTO fibu_belegfreiwert (i_buchungsnr, si_index, c_wert)
SELECT i_buchungsnr, 1, CASE WHEN row_number() OVER (ORDER BY i_buchungsnr) = 1 THEN 'Nord' ELSE 'Süd' END
FROM fibu_belegzeile WHERE i_firm_refid = 1 ORDER BY i_buchungsnr LIMIT 3;
