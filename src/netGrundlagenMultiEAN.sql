CREATE TABLE netGrundlagenMultiEAN (Mandant INTEGER, ILN TEXT);
