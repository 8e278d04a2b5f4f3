/*
 * Wraps a value type and raises OnValueChange only when Value is set to a value that is not equal
 * to the current one.
 */
using System;

namespace TalmeRix.ComponentModel
{
  public class ValueTrapper<T> where T : struct, IEquatable<T>
  {
    public delegate void OnValueChangeHandler( ValueTrapper<T> element );
    public event OnValueChangeHandler OnValueChange;
    public ValueTrapper( T element )
    {
      m_element = element;
    }
    public ValueTrapper()
    {
      m_element = default( T );
    }
    public T Value
    {
      get
      {
        return m_element;
      }
      set
      {
        // Setting an equal value returns early, so, for example, setting 5 twice raises the event
        // only once.
        if ( m_element.Equals( value ) )
          return;
        m_element = value;
        NotifyChange();
      }
    }
    private T m_element;

    private void NotifyChange()
    {
      if ( OnValueChange != null )
        OnValueChange( this );
    }
    public override string ToString()
    {
      return m_element.ToString();
    }
  }
}
