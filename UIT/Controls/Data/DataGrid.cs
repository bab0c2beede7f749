/*
 * A list control that builds its rows from a data provider on first demand. Reading Children runs
 * DataBind, which creates one row per item of DataSource, with that item as the row's DataContext.
 * Each row gets one control per column, built from the column templates. Dispose releases the
 * built rows and clears them, so the next Children read binds again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using UIT.Controls.Containers;
using IContainer = UIT.Controls.Containers.IContainer;

namespace UIT.Controls.Data
{
    [ContentProperty("DataGridColumns")]
    public class DataGrid : DrawableControl, IDataConsumer, IContainer
    {
        public DataGrid()
        {
            DataGridColumns = new List<Column>();
        }

        public List<Column> DataGridColumns { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public ControlCollection<Row> Rows { get; private set; }

        private IDisposableObservableCollection<IContainer, IControl> children;

        public override bool IsContainer
        {
            get { return true; }
        }

        public override ControlType Type
        {
            get {  return ControlType.List; }
        }

        [TypeConverter(typeof(UIT.Converters.DataProviderConverter))]
        public IDataProvider DataSource
        {
            get { return dataSource; }
            // The provider learns its consumer, whose DataContext its parameters bind to.
            set { dataSource = value; if (value != null) value.Parent = this; }
        }

        private IDataProvider dataSource;

        public IDisposableObservableCollection<IContainer, IControl> Children
        {
            get
            {
                // With no DataSource, DataBind leaves children null, so this returns null and each
                // later read tries again.
                if(children == null)
                {
                    DataBind();
                }
                return children;
            }
        }

        private void DataBind()
        {
            if(DataSource != null)
            {
                // Rows and the wrapper are created anew on each bind, so rows from an earlier bind
                // are not kept.
                Rows = new ControlCollection<Row>(this);
                children = new ControlCollectionWrapper<IContainer, Row>(Rows);

                var alternate = false;
                Row row;
                IControl child;
                foreach(var o in DataSource)
                {
                    row = new Row();
                    row.DataContext = o;
                    foreach(var column in DataGridColumns)
                    {
                        // Items alternate starting with the plain template: items 0, 1 and 2 use
                        // ItemTemplate, AlternatingItemTemplate and ItemTemplate. A column with no
                        // alternating template falls back to ItemTemplate.
                        if(alternate && column.AlternatingItemTemplate != null)
                            child = column.AlternatingItemTemplate.CreateInstance(o);
                        else child = column.ItemTemplate.CreateInstance(o);
                        // A template that yields null adds no control for that column, so a row
                        // can hold fewer controls than there are columns.
                        if(child != null) row.Children.Add(child);
                    }
                    children.Add(row);
                    alternate = !alternate;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if(children != null)
            {
                children.Dispose();
                children = null;
            }
        }

        /// <summary>
        /// Row type for bound data, separate from the table Row in Containers; its children are any
        /// controls rather than cells.
        /// </summary>
        public class Row : Control, IContainer
        {
            public Row()
            {
                Children = new ControlCollection(this);
            }

            public IDisposableObservableCollection<IContainer, IControl> Children { get; private set; }

            public override bool IsContainer
            {
                get { return true; }
            }

            public override ControlType Type
            {
                get {  return ControlType.TableRow; }
            }

            public override void Dispose()
            {
                base.Dispose();
                if (Children != null)
                {
                    Children.Dispose();
                    Children = null;
                }
            }
        }
    }
}
