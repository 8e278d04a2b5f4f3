/*
 * Abstract base that requires typed equality and raises OnChange with a property name when a
 * derived type calls NotifyChange.
 */
using System;

namespace TalmeRix.ComponentModel
{
  public abstract class BaseObject : IEquatable<BaseObject>
  {
    public abstract bool Equals( BaseObject other );

    public event ChangeItemHandler OnChange;
    protected virtual void NotifyChange( string PropertyName )
    {
      if ( OnChange != null )
        OnChange( this, PropertyName );
    }
  }
}
