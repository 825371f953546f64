/*
 * Helpers for numeric text input: extracting the first unsigned decimal number from a string, and
 * deciding whether a key press suits a numeric field.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Cysaren.DataModel.Utils {
  public static class RegexHelper {
    private static Regex m_Regex;
    /// <summary>
    /// Built on first use and then reused, since a compiled pattern costs more to build but matches
    /// faster.
    /// </summary>
    private static Regex Regex {
      get {
        if (m_Regex == null) {
          m_Regex = new Regex(@"\d+(\.\d+)?", RegexOptions.Compiled);
        }
        return m_Regex;
      }
    }

    /// <summary>
    /// Parses the first run of digits with an optional fraction, invariantly: "size 1.5 GB" gives
    /// 1.5, "-3" gives 3 because the sign is not matched, and text without digits gives null.
    /// </summary>
    public static double? GetNumericValue(string pValue) {
      double result = 0;
      var matches = Regex.Matches(pValue);
      if (matches.Count > 0) {
        if (double.TryParse(matches[0].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result)){
          return result;
        }
      }
      return null;
    }

    public static bool IsKeyNumeric(Keys pKeyCode) {
      // Keys.ToString lists flag combinations separated by commas, so D7 alone or with Shift
      // matches, while D7 with Control becomes "D7, Control" and fails.
      Regex shiftKeysRegex = new Regex(@"^(D|NumPad)(?<number>\d)(, Shift)?$");
      if (shiftKeysRegex.IsMatch(pKeyCode.ToString())) {
        return true;
      }
      if (pKeyCode == Keys.Back) {
        return true;
      }
      if (pKeyCode == Keys.Return) {
        return true;
      }
      if (pKeyCode == Keys.Delete) {
        return true;
      }
      if (pKeyCode == Keys.Left) {
        return true;
      }
      if (pKeyCode == Keys.Right) {
        return true;
      }
      if (pKeyCode.Equals(Keys.Decimal)) {
        return true;
      }
      if (pKeyCode.Equals(Keys.Oemcomma)) {
        return true;
      }
      if (pKeyCode.Equals(Keys.OemPeriod)) {
        return true;
      }
      return false;
    }
  }
}
