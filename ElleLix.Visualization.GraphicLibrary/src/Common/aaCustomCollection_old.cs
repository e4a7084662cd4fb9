/*
 * Keeps an untyped list in CollectionBase's InnerList and exposes it through IBindingList for data
 * binding. Sorting uses aaObjectPropertyComparer_old, which reads each item's property value
 * through a descriptor or by reflection and compares the values as text. ApplySort sorts by a
 * PropertyDescriptor and records the state reported by IsSorted, SortProperty and SortDirection.
 * Sort parses a comma-separated text expression and leaves that state alone. In both cases
 * descending order comes from an ascending sort followed by a reverse. AddNew creates items from
 * ItemType, which must be set beforehand.
 */
namespace ElleLix.Visualization.GraphicLibrary.Common
{
  using System.Windows.Forms;
  using System.ComponentModel;
  using System;
  using System.Collections;
  using ElleLix.Diagnostics;

  public class aaCustomCollection_old : System.Collections.CollectionBase, IBindingList {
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
    /// The sort state is recorded before sorting, so it stays set even if the sort throws. Errors
    /// are logged and not rethrown. The finally block restores the cursor that was active before
    /// the wait cursor was shown.
    /// </summary>
    public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
      isSorted = true;
      sortProperty = property;
      listSortDirection = direction;
      Cursor oldCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      try {
        this.InnerList.Sort(new aaObjectPropertyComparer_old(property));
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
    /// Resets only the flag and the property. The direction and the present order of items stay as
    /// they were.
    /// </summary>
    public void RemoveSort() {
      isSorted = false;
      sortProperty = null;
    }

    /// <summary>
    /// Activator.CreateInstance throws if ItemType is null or has no public parameterless
    /// constructor, so nothing is added unless ItemType is set to a suitable type.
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
      //   Assumptions: We can take an object and test for the property using Reflection
      //   Returns: Void
      //   Effects: Sorts the supplied collection

      //   The Expression Parameter should have the format :       "Columnname ASC|DESC" (ASC is default)

      try {
        // Splitting on commas gives one clause per property. For example, "Revenue" contains
        // neither suffix, so it is trimmed and sorted ascending. "Name Asc" matches " ASC" in the
        // upper-cased text, and Remove plus Trim leave "Name".
        string[] strSortOrders = Expression.Split(',');

        for (int i = 0; i <= strSortOrders.GetUpperBound(0); i++) {
          string strProperty;
          ListSortDirection sortDirection;

          // The upper-cased copy is used only to find the suffix position. Remove is applied to
          // the original clause, so the property name keeps its case for the reflection lookup.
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
          
          // Each clause re-sorts the entire list in turn by that clause's property. Descending
          // clauses are then reversed.
          InnerList.Sort(new aaObjectPropertyComparer_old(strProperty));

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
      int i = this.InnerList.Add(value);
      return i;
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
    /// Raises ListChanged to any attached handlers. With no handler attached it does nothing.
    /// </summary>
    protected virtual void OnListChanged(ListChangedEventArgs ev) {
      // Invoke the ListChanged event.
      if (ListChanged != null)
        ListChanged(this, ev);
    }
  }
}
