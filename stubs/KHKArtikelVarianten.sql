CREATE TABLE KHKArtikelVarianten (Mandant INTEGER, EANNummer TEXT);
