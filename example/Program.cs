// The host's part. Arguments: database file, mandant number and optionally the current EANNummer.
using System;
using Sagede.OfficeLine.Engine;
using zenlera.MultiEAN;

var library = new EANErzeugen { Mandant = new Mandant(int.Parse(args[1]), "Data Source=" + args[0]) };
library.Data["EANNummer"] = args.Length > 2 ? args[2] : null;
library.Run();
Console.WriteLine(library.Data["EANNummer"]);
