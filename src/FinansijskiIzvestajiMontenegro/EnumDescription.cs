/*
 * Looks up the DescriptionAttribute on an enum member by reflection and falls back to the member
 * name when the member has none.
 */
using System.ComponentModel;

namespace FinansijskiIzvestajiMontenegro
{
    public class EnumDescription
    {
        public static string GetEnumDescription<TEnum>(TEnum value)
        {
            string resultString;
            try
            {
                DescriptionAttribute[] attribArrays = (DescriptionAttribute[])value.GetType()
                                                             .GetField(value.ToString())
                                                             .GetCustomAttributes(typeof(DescriptionAttribute), false);

                // GetField looks a field up by the value's name. An undefined number or a
                // combination of flags has no such field, so GetField returns null and the catch
                // yields an empty string.
                resultString = attribArrays.Length > 0 ? attribArrays[0].Description : value.ToString();
            }
            catch
            {
                resultString = string.Empty;
            }

            return resultString;
        }
    }
}
