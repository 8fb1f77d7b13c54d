/*
 * Tests the EAN AppLibrary against a new SQLite database per call. Run builds the tables from the
 * two SQL scripts, stores the ILN for mandant 1 and the given article variants, runs the library
 * with a preset EANNummer, and returns what the library left in Data.
 */
using System.IO;
using Microsoft.Data.Sqlite;
using Sagede.OfficeLine.Engine;
using Xunit;
using zenlera.MultiEAN;

public class EANErzeugenTests
{
    // Runs the AppLibrary for mandant 1 on a new database.
    private static object Run(string current, string iln, params (int Mandant, string EAN)[] variants)
    {
        var file = Path.GetTempFileName();
        using (var connection = new SqliteConnection("Data Source=" + file))
        {
            connection.Open();
            var command = connection.CreateCommand();
            // The script paths go four folders up from the working directory.
            command.CommandText = File.ReadAllText("../../../../src/netGrundlagenMultiEAN.sql")
                + File.ReadAllText("../../../../stubs/KHKArtikelVarianten.sql")
                + "INSERT INTO netGrundlagenMultiEAN VALUES (1, $iln)";
            command.Parameters.AddWithValue("$iln", iln);
            command.ExecuteNonQuery();
            command.CommandText = "INSERT INTO KHKArtikelVarianten VALUES ($mandant, $ean)";
            foreach (var variant in variants)
            {
                command.Parameters.AddWithValue("$mandant", variant.Mandant);
                command.Parameters.AddWithValue("$ean", variant.EAN);
                command.ExecuteNonQuery();
                // Clearing stops the next variant's AddWithValue calls from adding parameters
                // whose names are already present.
                command.Parameters.Clear();
            }
        }
        var library = new EANErzeugen { Mandant = new Mandant(1, "Data Source=" + file) };
        library.Data["EANNummer"] = current;
        library.Run();
        return library.Data["EANNummer"];
    }

    [Fact]
    public void GivesNextEANAfterHighestOfMandantWithILNPrefix()
    {
        // The highest mandant-1 EAN with the ILN prefix is 4012345000047, so serial 5 follows. The
        // EAN 4098765000126 and mandant 2's EAN are ignored, and the weighted sum 46 over
        // 401234500005 gives check digit 4.
        Assert.Equal("4012345000054", Run(null, "4012345000009",
            (1, "4012345000016"), (1, "4012345000047"), (1, "4098765000126"), (2, "4012345000115")));
        Assert.Equal("0123456000018", Run(null, "0123456000005"));
    }

    [Fact]
    public void ReplacesOtherEANNummerAndGivesCheckDigitZero()
    {
        // The preset 4012345000016 is overwritten. Serial 030 follows 023, and its weighted sum of
        // 40 gives check digit 0.
        Assert.Equal("4012345000030", Run("4012345000016", "4012345000009", (1, "4012345000023")));
    }
}
