/*
 * Turns an enum value into display text from its DescriptionAttribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;
namespace TalmeRix.ValueTypeExtension
{
  public static class EnumExtentsion
  {
    public static string ToDescription( this Enum value )
    {
      FieldInfo fi = value.GetType().GetField( value.ToString() );
      DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes( typeof( DescriptionAttribute ), false );

      // Uses the first DescriptionAttribute found; without one, the enum field's name is returned.
      return ( ( attributes != null ) && ( attributes.Length > 0 ) ) ? attributes[0].Description : fi.Name;

    }
  }
}
