/*
 * Routes collection and property change notifications through two DispatchEvent objects instead of
 * the base class's own events. Handlers subscribed through the overridden event accessors are
 * stored in those objects, and the overridden On methods fire them with this collection as the
 * sender.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TalmeRix.Collections
{
  public class DispatchedObservableCollection<Titem> : ObservableCollection<Titem>
  {
    private DispatchEvent collectionChanged = new DispatchEvent();
    private DispatchEvent propertyChanged = new DispatchEvent();

    public DispatchedObservableCollection()
      : base()
    {
    }
    public DispatchedObservableCollection( List<Titem> list )
      : base( list )
    {
    }
    public DispatchedObservableCollection( Dispatcher dispatcher )
      : base()
    {

    }

    /// <summary>
    /// The base implementation is not called, so handlers are reached only through the
    /// DispatchEvent that the CollectionChanged accessor fills.
    /// </summary>
    protected override void OnCollectionChanged( NotifyCollectionChangedEventArgs e )
    {
      this.collectionChanged.Fire( this, e );
    }
    protected override void OnPropertyChanged( PropertyChangedEventArgs e )
    {
      this.propertyChanged.Fire( this, e );
    }

    public override event NotifyCollectionChangedEventHandler CollectionChanged
    {
      add
      {
        this.collectionChanged.Add( value );
      }
      remove
      {
        this.collectionChanged.Remove( value );
      }
    }
    protected override event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        this.propertyChanged.Add( value );
      }
      remove
      {
        this.propertyChanged.Remove( value );
      }
    }

  }
}
