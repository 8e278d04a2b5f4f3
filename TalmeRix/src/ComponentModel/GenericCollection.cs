/*
 * Keeps a typed list of BaseObject items and subscribes to each item's OnChange while the item is
 * in the list, re-raising those changes as OnItemChange. Add, Remove and Clear also raise their
 * own collection events after the list is updated. Adding subscribes and removing or clearing
 * unsubscribes, so items that have left the list stop reporting through this collection.
 */
using System;
using System.Collections;

namespace TalmeRix.ComponentModel
{
  public class GenericCollection<T> : CollectionBase where T : BaseObject
  {
    #region Constructors
    public GenericCollection()
      : base()
    {
    }
    public GenericCollection( T[] items )
      : this()
    {
      AddRange( items );
    }
    #endregion Constructors
    #region Methods
    /// <summary>
    /// Empties this collection first, so clear events fire and old items are unsubscribed before
    /// each source item is added and subscribed through Add.
    /// </summary>
    public void CopyForm( GenericCollection<T> Collection )
    {
      Clear();
      foreach ( T item in Collection )
        Add( item );
    }
    public void CopyForm( T[] Collection )
    {
      Clear();
      foreach ( T item in Collection )
        Add( item );
    }
    #endregion
    #region Events
    public event OnCollectionAddHandler OnCollectionAdd;
    public event OnCollectionRemoveHandler OnCollectionRemove;
    public event OnCollectionClearHandler OnCollectionClear;
    public event OnItemChangeHandler OnItemChange;
    #endregion Events
    #region List Methods
    /// <summary>
    /// Add an item to the collection.
    /// </summary>
    /// <param name="item">Item to add to the collection</param>
    /// <returns>New Index</returns>
    public virtual int Add( T item )
    {
      int IndexResult = this.List.Add( item );
      // Subscription follows the list insert, and OnCollectionAdd is raised only after both, so
      // its handlers see the item already stored.
      AddEvent( item );
      if ( OnCollectionAdd != null )
        OnCollectionAdd( item );
      return IndexResult;
    }
    /// <summary>
    /// Remove an item from the collection.
    /// </summary>
    /// <param name="item">Item to remove from the collection</param>
    public void Remove( T item )
    {
      // Contains uses the typed Equals, so an item is removed only when an equal item is stored;
      // otherwise nothing changes and no event is raised.
      if ( Contains( item ) )
      {
        List.Remove( item );
        RemoveEvent( item );
        if ( OnCollectionRemove != null )
          OnCollectionRemove( item );
      }
    }
    /// <summary>
    /// Runs before the list is emptied, while InnerList still holds the items, so every item can be
    /// unsubscribed.
    /// </summary>
    protected override void OnClear()
    {
      foreach ( T item in InnerList )
        RemoveEvent( item );
      base.OnClear();
    }
    /// <summary>
    /// Clear all objects in the collection
    /// </summary>
    protected override void OnClearComplete()
    {
      // OnCollectionClear is raised only after the list is empty.
      base.OnClearComplete();
      if ( OnCollectionClear != null )
        OnCollectionClear();
    }
    public T this[ int index ]
    {
      get
      {
        return (T)List[ index ];
      }
      set
      {
        List[ index ] = value;
      }
    }
    #endregion List Methods

    public T ItemAt( int index )
    {
      return this[ index ];
    }
    public int IndexOf( T item )
    {
      return List.IndexOf( item );
    }
    /// <summary>
    /// Linear scan that calls each stored item's Equals(BaseObject), which gives value equality as
    /// defined by the derived type.
    /// </summary>
    public bool Contains( T item )
    {
      foreach ( T m_item in this.InnerList )
        if ( m_item.Equals( item ) )
          return true;
      return false;
    }
    public T[] ToArray()
    {
      T[] retArray = new T[ Count ];
      InnerList.CopyTo( retArray, 0 );
      return retArray;
    }
    public void AddRange( T[] items )
    {
      foreach ( T item in items )
        Add( item );
    }
    private void AddEvent( BaseObject item )
    {
      item.OnChange += Item_OnChange;
    }
    private void RemoveEvent( BaseObject item )
    {
      item.OnChange -= Item_OnChange;
    }
    /// <summary>
    /// Forwards a stored item's change, with its property name, to OnItemChange subscribers.
    /// </summary>
    private void Item_OnChange( BaseObject item, string PropertyName )
    {
      if ( OnItemChange != null )
        OnItemChange( item, PropertyName );
    }
  }
}
