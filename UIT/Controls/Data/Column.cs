/*
 * Holds the templates a data grid uses to build one column's control in each row.
 */
using UIT.Controls.Template;

namespace UIT.Controls.Data
{
    public class Column
    {
        public ITemplate ItemTemplate { get; set; }

        public ITemplate AlternatingItemTemplate { get; set; }

        public ITemplate HeaderTemplate { get; set; }

        public Column()
        {
        }
    }

}
