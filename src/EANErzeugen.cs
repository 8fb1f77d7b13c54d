/*
 * Assigns the client's next EAN-13 code to the current record's EANNummer field. Execute reads the
 * client's ILN from netGrundlagenMultiEAN and hands it to getNewEANFromILN. That method finds the
 * highest stored variant EAN sharing the ILN's first seven characters, increments its twelve-digit
 * body and appends a check digit. Execute returns an empty string.
 */
using System;
using System.Linq;
using System.Text;
using Sagede.OfficeLine.Engine;
using Sagede.OfficeLine.Data;
using Sagede.OfficeLine.Data.Devices.Main;
using Sagede.Core.Tools;

namespace zenlera.MultiEAN
{
    public class EANErzeugen : AppLibraryExecuteBase
    {
        protected override string Execute()
        {
            string ILN = "";
            string newEAN = "";

            ILN = Mandant.MainDevice.GenericConnection.Lookup.GetString("ILN", "netGrundlagenMultiEAN", "Mandant = " + Mandant.Id.ToString());

            newEAN = getNewEANFromILN(ILN, Mandant);

            if (newEAN != null)
            {
                // The field is written only when it is empty or holds a different code, so an
                // unchanged value is not reassigned.
                if (Data["EANNummer"] != null && Data["EANNummer"].ToString() != newEAN)
                {
                    Data["EANNummer"] = newEAN;
                }
                else if (Data["EANNummer"] == null)
                {
                    Data["EANNummer"] = newEAN;
                }
            }

            return "";
        }

        private static string getNewEANFromILN(string _ILN, Mandant _Mandant)
        {
            string EAN = "";
            string prefix = _ILN.Left(7);
            if (prefix != null)
            {
                // Doubling single quotes keeps the prefix a literal inside the quoted LIKE pattern
                // built below.
                prefix = prefix.Replace("'", "''");
            }
            EAN = _Mandant.MainDevice.GenericConnection.Lookup.GetString("EANNummer", "KHKArtikelVarianten", "Mandant = " + _Mandant.Id + " AND EANNummer LIKE '" + prefix + "%' ORDER BY EANNummer DESC");
            // The old check digit is dropped and the twelve-digit body is incremented, so the
            // result follows the highest stored code, or the ILN if none.
            EAN = (long.Parse((string.IsNullOrEmpty(EAN) ? _ILN : EAN).Substring(0, 12)) + 1).ToString("D12");

            int checkSumm = 0;

            bool oddPosition = true;
            // Digits at even indexes weigh 1 and digits at odd indexes weigh 3; for the body
            // 400000000001 the sum is 4 + 3·1 = 7.
            for (int i = 0; i < 12; i++)
            {
                if (oddPosition)
                {
                    oddPosition = false;
                    checkSumm = checkSumm + int.Parse(EAN.Substring(i, 1));
                }
                else
                {
                    oddPosition = true;
                    checkSumm = checkSumm + (3 * int.Parse(EAN.Substring(i, 1)));
                }
            }
            // Only the last digit of the sum counts: 7 gives check digit 10 − 7 = 3, yielding
            // 4000000000013, while a last digit of 0 gives check digit 0.
            checkSumm = int.Parse((checkSumm.ToString()).Right(1));
            if (checkSumm == 0)
            {
                EAN = (EAN + "0");
            }
            else
            {
                checkSumm = (10 - checkSumm);
                EAN = (EAN + checkSumm.ToString());
            }

            return EAN;
        }
    }
}
