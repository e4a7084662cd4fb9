/*
 * Keeps an untyped list of items in CollectionBase's InnerList and exposes it through
 * IBindingList, so bound controls can add, remove, edit and sort rows. Sorting goes through
 * aaObjectPropertyComparer. ApplySort takes a PropertyDescriptor from the binding layer, while
 * Sort parses a text expression and sorts once per clause. Descending order is produced by sorting
 * ascending and then reversing the list. ApplySort records the sort state that IsSorted,
 * SortProperty and SortDirection read back; Sort leaves that state unchanged. AddNew needs
 * ItemType to be set first.
 */
namespace ElleLix.Visualization.GraphicLibrary.Common
{
  using System.Windows.Forms;
  using System.ComponentModel;
  using System;
  using System.Collections;
  using ElleLix.Diagnostics;

  public class aaCustomCollection : System.Collections.CollectionBase, IBindingList {
    public event ListChangedEventHandler ListChanged;

    public void AddIndex(PropertyDescriptor property) {
      throw new NotSupportedException();
    }

    public bool AllowNew {
      get {
        return true;
      }
    }

    /// <summary>
    /// Stores the requested property and direction before sorting, so IsSorted reports true even if
    /// the sort then fails. A wait cursor is shown while sorting. Any exception is logged rather
    /// than thrown, and the finally block puts the previous cursor back.
    /// </summary>
    public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
      isSorted = true;
      sortProperty = property;
      listSortDirection = direction;
      Cursor oldCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      try {
        this.InnerList.Sort(new aaObjectPropertyComparer(property));
        if (ListSortDirection.Descending == direction) {
          this.InnerList.Reverse();
        }
      }
      catch (Exception e) {
        Logger.LogError(String.Format("Error when sorting items-{0}", e));
      }
      finally {
        Cursor.Current = oldCursor;
      }
    }

    public PropertyDescriptor SortProperty {
      get {
        return sortProperty;
      }
    }
    public int Find(PropertyDescriptor property, object key) {
      throw new NotSupportedException();
    }

    private PropertyDescriptor sortProperty;
    private bool isSorted;
    private ListSortDirection listSortDirection;
    public bool SupportsSorting {
      get {
        return true;
      }
    }

    public bool IsSorted {
      get {
        return isSorted;
      }
    }

    public bool AllowRemove {
      get {
        return true;
      }
    }

    public bool SupportsSearching {
      get {
        return true;
      }
    }

    public ListSortDirection SortDirection {
      get {
        return listSortDirection;
      }
    }

    public bool SupportsChangeNotification {
      get {
        return false;
      }
    }

    /// <summary>
    /// Clears the flag and the property but keeps listSortDirection and the current order of items.
    /// </summary>
    public void RemoveSort() {
      isSorted = false;
      sortProperty = null;
    }

    /// <summary>
    /// ItemType must name a type with a public parameterless constructor. Activator.CreateInstance
    /// throws when ItemType is null or has no such constructor, and in that case nothing is added.
    /// </summary>
    public object AddNew() {
      object newObject = Activator.CreateInstance(ItemType);
      Add(newObject);
      return newObject;
    }

    public bool AllowEdit {
      get {
        return true;
      }
    }

    public void RemoveIndex(PropertyDescriptor property) {
      throw new NotSupportedException();
    }

    private System.Type m_itemType;
    public System.Type ItemType {
      get {
        return m_itemType;
      }
      set {
        m_itemType = value;
      }
    }

    public bool IsReadOnly {
      get {
        return false;
      }
    }

    public object this[int index] {
      get {
        return this.InnerList[index];
      }
      set {
        this.InnerList[index] = value;
      }
    }

    public void Sort(string Expression) {
      //   Purpose:         A method to sort the collection with respect to a given String
      //   Inputs:       The Sort Expression like( "FirstName ASC, YearFounded DESC, Revenue")
      //   Returns: Void
      //   Effects: Sorts the supplied collection

      //   The Expression Parameter should have the format :       "Columnname ASC|DESC" (ASC is default)

      try {
        // Each comma-separated clause is handled on its own. For example, " YearFounded DESC"
        // finds " DESC" at index 12 in the upper-cased text. Remove cuts those five characters and
        // Trim drops the leading space, which gives YearFounded sorted descending.
        var strSortOrders = Expression.Split(',');

        for (int i = 0; i <= strSortOrders.GetUpperBound(0); i++) {
          string strProperty;
          ListSortDirection sortDirection;

          // " ASC" is looked for before " DESC". Matching ignores case because both tests use the
          // upper-cased clause. A clause with neither suffix is trimmed and sorted ascending.
          if ((strSortOrders[i].ToUpper().IndexOf(" ASC") < 0)) {
            // No Asc Found

            if ((strSortOrders[i].ToUpper().IndexOf(" DESC") < 0)) {
              // No Desc Found
              strProperty = strSortOrders[i].Trim();
              sortDirection = ListSortDirection.Ascending;
            }
            else {
              strProperty = strSortOrders[i].Remove(strSortOrders[i].ToUpper().IndexOf(" DESC"), " DESC".Length).Trim();
              sortDirection = ListSortDirection.Descending;
            }
          }
          else {
            strProperty = strSortOrders[i].Remove(strSortOrders[i].ToUpper().IndexOf(" ASC"), " ASC".Length).Trim();
            sortDirection = ListSortDirection.Ascending;
          }

          // Every clause sorts the whole inner list again, and a descending clause reverses it
          // afterwards.
          InnerList.Sort(new aaObjectPropertyComparer(strProperty));

          if (sortDirection == ListSortDirection.Descending) {
            InnerList.Reverse();
          }
        }
      }
      catch (Exception ex) {
        throw (ex);
      }
    }

    public void Insert(int index, object value) {
      this.InnerList.Insert(index, value);
    }

    public void Remove(object value) {
      this.InnerList.Remove(value);
    }

    public bool Contains(object value) {
      return this.InnerList.Contains(value);
    }

    public int IndexOf(object value) {
      return this.InnerList.IndexOf(value);
    }

    public int Add(object value) {
      return this.InnerList.Add(value);
    }

    public bool IsFixedSize {
      get {
        return false;
      }
    }

    public bool IsSynchronized {
      get {
        return false;
      }
    }

    public void CopyTo(System.Array array, int index) {
      this.InnerList.CopyTo(array, index);
    }

    public object SyncRoot {
      get {
        return this.InnerList.SyncRoot;
      }
    }

    /// <summary>
    /// Derived classes call or override this to raise ListChanged. It does nothing when no handler
    /// is attached.
    /// </summary>
    protected virtual void OnListChanged(ListChangedEventArgs ev) {
      // Invoke the ListChanged event.
      if (ListChanged != null)
        ListChanged(this, ev);
    }
  }
}
