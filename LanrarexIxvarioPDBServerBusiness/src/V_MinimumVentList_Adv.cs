/*
 * Stores V_MinimumVent objects in a CollectionBase and serves them to data binding as an
 * IBindingList. Every change to the list, made through Add, the indexer, Remove or Clear, reaches
 * the CollectionBase callbacks here. They set or clear each item's m_list back-reference and
 * report the change through ListChanged. Nested BeginInit/EndInit calls silence those reports
 * until the last EndInit, which sends a single Reset.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;



namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
  /// <summary>
  /// Summary description for V_MinimumVentList_adv.
  /// </summary>
  [Serializable()]
  public class V_MinimumVentList_Adv : System.Collections.CollectionBase, IBindingList, ISupportInitialize
  {
    #region IListServer Members

    /// <summary>
    /// CollectionBase validates the item before storing it, then OnInsertComplete links it and
    /// announces ItemAdded.
    /// </summary>
    public void Add(V_MinimumVent v_MinimumVent)
    {
      List.Add(v_MinimumVent);
    }
		
    /// <summary>
    /// Setting an index validates the new value, and OnSetComplete moves the m_list link from the
    /// old item to the new one.
    /// </summary>
    public V_MinimumVent this[int index]
    {
      get
      {
        return (V_MinimumVent)(List[index]);
      }
      set
      {
        List[index] = value;
      }
    }


    /// <summary>
    /// The base check throws on null, and the type test rejects other types, so the list holds only
    /// V_MinimumVent objects.
    /// </summary>
    protected override void OnValidate(object value)
    {
      base.OnValidate (value);
      if (!(value is V_MinimumVent) )
        throw new ArgumentException ("Only V_MinimumVent objects can be added to the collection!");

    }

    #endregion

    #region Implementation of the IBindingList interface

    /// <summary>
    /// Creates an item with the default constructor and routes it through Add, so validation,
    /// linking and the ItemAdded event all apply.
    /// </summary>
    public object AddNew()
    {
      V_MinimumVent v_MinimumVent = new V_MinimumVent();
      Add(v_MinimumVent);
      return v_MinimumVent;
    }

    public bool AllowNew
    {
      get { return true; }
    }

    public bool AllowRemove
    {
      get { return true; }
    }

    public bool AllowEdit
    {
      get { return true; }
    }

    /// <summary>
    /// Binding consumers that read false here skip the sort, find and index members, which throw
    /// NotSupportedException if called.
    /// </summary>
    public bool SupportsSorting
    {
      get { return false; }
    }

    public bool SupportsSearching
    {
      get { return false; }
    }

    public bool SupportsChangeNotification
    {
      get { return true; }
    }

    public void AddIndex(System.ComponentModel.PropertyDescriptor property)
    {
      throw new NotSupportedException();
    }

    public void ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
    {
      throw new NotSupportedException();
    }

    public int Find(System.ComponentModel.PropertyDescriptor property, Object key)
    {
      throw new NotSupportedException();
    }

    public void RemoveSort()
    {
      throw new NotSupportedException();
    }

    public void RemoveIndex(System.ComponentModel.PropertyDescriptor property)
    {
      throw new NotSupportedException();
    }

    public System.ComponentModel.PropertyDescriptor SortProperty
    {
      get { throw new NotSupportedException(); }
    }

    public bool IsSorted
    {
      get { throw new NotSupportedException(); }
    }

    public System.ComponentModel.ListSortDirection SortDirection
    {
      get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Handlers are combined: subscribing adds to the existing ones, and unsubscribing removes only
    /// the delegate passed.
    /// </summary>
    [field: NonSerialized]
    public event ListChangedEventHandler ListChanged
    {
      add
      {
        listChangedHandler += value;
      }
      remove
      {
        listChangedHandler -= value;
      }
    }
    /// <summary>
    /// Excluded from serialization, so subscribers do not travel with the collection.
    /// </summary>
    [NonSerialized]
    ListChangedEventHandler listChangedHandler = null;

    protected virtual void OnListChanged(ListChangedEventArgs e)
    {
      if (listChangedHandler != null)
        listChangedHandler(this, e);
    }

    /// <summary>
    /// The removed item no longer refers to this collection, and listeners learn which index it
    /// left.
    /// </summary>
    protected override void OnRemoveComplete(int index, Object value)
    {
      ((V_MinimumVent)value).m_list = null;
      InvokeOnListChanged(
        new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
    }

    protected override void OnInsertComplete(int index, Object value)
    {
      ((V_MinimumVent)value).m_list = this;
      InvokeOnListChanged(
        new ListChangedEventArgs(ListChangedType.ItemAdded, index));
    }

    protected override void OnClearComplete()
    {
      InvokeOnListChanged(
        new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
    }

    /// <summary>
    /// Invoked while the items are still present, which is the only point at which they can be
    /// detached before the list empties.
    /// </summary>
    protected override void OnClear()
    {
      foreach (V_MinimumVent v_MinimumVent in this)
        v_MinimumVent.m_list = null;
    }

    /// <summary>
    /// Reassigning the same instance is a no-op without an event; a different object is linked and
    /// reported as ItemChanged.
    /// </summary>
    protected override void OnSetComplete(int index, Object oldValue, Object newValue)
    {
      if (oldValue == newValue) return;
      ((V_MinimumVent)oldValue).m_list = null;
      ((V_MinimumVent)newValue).m_list = this;
      InvokeOnListChanged(
        new ListChangedEventArgs(ListChangedType.ItemChanged, index));
    }

    #endregion

    #region Implementation of the ISupportInitialize interface

    /// <summary>
    /// Counts unmatched BeginInit calls; InvokeOnListChanged consults it through
    /// InBatchInitialization.
    /// </summary>
    private int m_initCounter=0;

    public bool InBatchInitialization
    {
      get { return (m_initCounter > 0); }
    }

    public void BeginInit()
    {
      m_initCounter++;
    }

    /// <summary>
    /// Does nothing when no batch is open. With depth 2, one EndInit lowers it to 1 silently; the
    /// next reaches 0 and fires Reset.
    /// </summary>
    public void EndInit()
    {
      if (m_initCounter > 0)
      {
        m_initCounter--;
        if (m_initCounter == 0)
          OnListChanged(
            new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
      }
    }

    #endregion

    /// <summary>
    /// Events raised here while a batch is open are discarded, which is why EndInit sends a Reset.
    /// </summary>
    internal void InvokeOnListChanged(ListChangedEventArgs e)
    {
      if (!InBatchInitialization)
        OnListChanged(e);
    }

  }
}
