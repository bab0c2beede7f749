/*
 * Parameter is a named value held by a data provider, either stored directly or pulled from a
 * binding. Reading Value while a binding is set initializes the binding against the provider's
 * parent and caches the result in the backing field. The IBindingContainer methods accept both
 * "Value" and "ValueBinding" as names for the one binding slot, and only SetBinding raises
 * ParameterChanged.
 */
namespace UIT.Controls.Data.Parameters
{
	using System;
	using UIT.Markup;

	public class Parameter : IParameter
	{
		#region Variables ***********************************************************************************************************************************************************
		object value;
		#endregion
		#region Events **************************************************************************************************************************************************************
		public event EventHandler ParameterChanged;
		#endregion

		#region Properties **********************************************************************************************************************************************************
		public string Name { get; set; }

		public Binding ValueBinding { get; set; }

		/// <remarks>If ValueBinding is set then the value will be retrieved from the Binding, otherwise the internal variable is used.</remarks>
		public object Value
		{
			get
			{
				if (ValueBinding != null)
				{
					// Requires Parent to be set; the provider's own parent is used as the binding's
					// data context.
					ValueBinding.EnsureInit(Parent.Parent, typeof(IParameter).GetProperty("Value"));
					// The fetched value overwrites the stored one. After the binding is removed,
					// the last bound value is still what Value returns.
					value = ValueBinding.GetValue();
				}

				return this.value;
			}
			set
			{
				this.value = value;
			}
		}
		#endregion
		#region IDisposable Members *************************************************************************************************************************************************
		public void Dispose()
		{
			// This goes through the Value setter, which clears only the stored field. ValueBinding
			// and the event subscribers are kept.
			Value = null;
		}
		#endregion
		#region IContainable Members ************************************************************************************************************************************************
		[System.Xml.Serialization.XmlIgnore]
		public IDataProvider Parent { get; set; }
		#endregion
		#region IBindingContainer Members *******************************************************************************************************************************************
		/// <summary>
		/// Any other property name yields null, because the binding slot behind Value is the only
		/// one.
		/// </summary>
		public Binding GetBinding(string propertyName)
		{
			if (propertyName == "Value" || propertyName == "ValueBinding")
				return ValueBinding;

			return null;
		}

		public void SetBinding(string propertyName, Binding binding)
		{
			if (propertyName == "Value" || propertyName == "ValueBinding")
			{
				ValueBinding = binding;
				// Only a binding change raises ParameterChanged; assigning Value directly does
				// not.
				if (ParameterChanged != null) ParameterChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// This returns true only when a binding was actually removed. An unknown name or an
		/// already empty slot returns false, and no event is raised in either case.
		/// </summary>
		public bool RemoveBinding(string propertyName)
		{
			if (propertyName == "Value" || propertyName == "ValueBinding")
			{
				if (ValueBinding != null)
				{
					ValueBinding = null;
					return true;
				}
				else
					return false;
			}

			return false;
		}
		#endregion
	}
}
