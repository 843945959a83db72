using System.Text.RegularExpressions;

namespace Lorvator.Data.Answers
{
    /// <summary>
    /// Equation answers arrive as typed on a keypad, e.g. "2*x / 3"; this gives their printed form.
    /// </summary>
    public static class Equation
    {
        public static string GetEquationString(string text)
        {
            string equation = Regex.Replace(text ?? "", @"\s+", "");
            return equation.Replace("*", "\u00d7").Replace("/", "\u00f7");
        }
    }
}
