/*
 * Converts a ZalnotraVertex3 to and from text for a property grid, and lets the grid show X, Y and
 * Z as sub-properties. Parsing splits on the first character of the culture's list separator and
 * needs exactly three numbers. Formatting joins them with that separator and a space, so its
 * output reads back, for example "1.5, 2, 3" where the separator is a comma. When a sub-property
 * is edited, CreateInstance builds a new vertex from the three values.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Repetrel.ZalnotraActionObject
{
    /// <summary>
    /// Shows a ZalnotraVertex3 in the property grid as "x, y, z" (the culture's list separator
    /// between the numbers), reads it back from such text, and opens it into X, Y and Z.
    /// </summary>
    public class HyVetex3Converter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Input that is not a string is left to the base converter.
            if (text == null) return base.ConvertFrom(context, culture, value);
            culture = culture ?? CultureInfo.CurrentCulture;
            string[] parts = text.Split(culture.TextInfo.ListSeparator[0]);
            float x, y, z;
            // NumberStyles.Float allows the space after each separator; a wrong count or a bad
            // number throws ArgumentException.
            if (parts.Length != 3
                || !float.TryParse(parts[0], NumberStyles.Float, culture, out x)
                || !float.TryParse(parts[1], NumberStyles.Float, culture, out y)
                || !float.TryParse(parts[2], NumberStyles.Float, culture, out z))
                throw new ArgumentException("Three numbers are needed: X" + culture.TextInfo.ListSeparator + " Y" + culture.TextInfo.ListSeparator + " Z");
            return new ZalnotraVertex3(x, y, z);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            ZalnotraVertex3 v = value as ZalnotraVertex3;
            if (v != null && destinationType == typeof(string))
            {
                culture = culture ?? CultureInfo.CurrentCulture;
                string separator = culture.TextInfo.ListSeparator + " ";
                return v.X.ToString(culture) + separator + v.Y.ToString(culture) + separator + v.Z.ToString(culture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            // Each value goes through Convert.ToSingle, so the grid may pass any convertible
            // number type.
            return new ZalnotraVertex3(Convert.ToSingle(propertyValues["X"]), Convert.ToSingle(propertyValues["Y"]), Convert.ToSingle(propertyValues["Z"]));
        }
    }
}
