/*
 * Data-bound control that keeps an item template, an items-panel template and a data provider.
 * Changing the panel or the provider raises a property-change notification, and an assigned
 * provider gets this control as its Parent.
 */
using System.ComponentModel;
using UIT.Controls.Template;
using UIT.Converters;

namespace UIT.Controls.Data
{
    public class ItemsControl : Control, IDataConsumer
    {
        public DataTemplate ItemTemplate { get; set; }

        public ItemsPanelTemplate ItemsPanel
        {
            get { return this.itemsPanel; }
            set
            {
                this.itemsPanel = value;
                this.OnPropertyChanged("ItemsPanel");
            }
        }

        /// <summary>
        /// The attribute names DataProviderConverter as the converter for values given to this
        /// property.
        /// </summary>
        [TypeConverter(typeof(DataProviderConverter))]
        public IDataProvider DataSource
        {
            get { return this.dataSource; }
            set
            {
                // Assigning the same provider again returns here, so there is no Parent reset and
                // no notification.
                if (this.dataSource == value) return;
                this.dataSource = value;
                // The provider learns its consumer, whose DataContext its parameters bind to.
                if (value != null) value.Parent = this;
                this.OnPropertyChanged("DataSource");
            }
        }

        public override bool IsContainer { get { return false; } }

        public override ControlType Type { get { return ControlType.Master; } }

        private ItemsPanelTemplate itemsPanel;

        private IDataProvider dataSource;
    }
}
