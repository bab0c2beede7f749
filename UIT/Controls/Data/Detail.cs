/*
 * A container control that only stores the data provider it shows. The provider is kept as given,
 * with no notification or validation.
 */
using System.Windows.Markup;

namespace UIT.Controls.Data {
    /// <summary>
    /// Shows single item databound item
    /// </summary>
    public class Detail : Control, IDataConsumer {

        public override bool IsContainer {
            get { return true; }
        }

        public override ControlType Type {
            get { return ControlType.Detail; }
        }

        private IDataProvider dataSource;

        public IDataProvider DataSource {
            get { return dataSource; }
            set { dataSource = value; }
        }
    }
}
