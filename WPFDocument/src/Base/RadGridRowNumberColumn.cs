/*
 * A grid column that shows each row's 1-based position in the grid's item list and renumbers the
 * rows after an item is removed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Markup;
using Telerik.Windows.Data;
using System.Collections.Specialized;
using System.ComponentModel;

namespace WPFDocument.Base
{
    public class RadGridRowNumberColumn : Telerik.Windows.Controls.GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Reuses a TextBlock already in the cell instead of creating another one.
            var txtBlock = cell.Content as TextBlock;
            if (txtBlock == null)
            {
                txtBlock = new TextBlock();
            }
            // The number is the item's index in DataControl.Items plus one, so the third item
            // shows 3. An item that is not found gives IndexOf -1 and shows 0.
            txtBlock.Text = string.Format("{0}", base.DataControl.Items.IndexOf(dataItem)+1);
            return txtBlock;
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            // Once the column is attached to a grid, it hooks the items' CollectionChanged so that
            // a removal refreshes the column. For example, removing row 2 of 5 renumbers the
            // remaining rows 1 to 4.
            if (args.PropertyName == "DataControl" && base.DataControl != null)
            {
                DataItemCollection dic = base.DataControl.Items as DataItemCollection;
                if (dic != null)
                {
                    NotifyCollectionChangedEventHandler notifyCollectionChanged = null;
                    if (notifyCollectionChanged == null)
                        notifyCollectionChanged = (s,e) => { if (e.Action == NotifyCollectionChangedAction.Remove) { this.Refresh(); } };
                    dic.CollectionChanged += notifyCollectionChanged;
                }
            }
            
        }
    }
}
