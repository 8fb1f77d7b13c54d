// The host's part. Arguments: database file and mandant number.
using System;
using Sagede.OfficeLine.Engine;
using zenlera.MultiEAN;

var library = new EANErzeugen { Mandant = new Mandant(int.Parse(args[1]), "Data Source=" + args[0]) };
library.Run();
Console.WriteLine(library.Data["EANNummer"]);
