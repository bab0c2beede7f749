/*
 * MasterDetail is a non-container control reporting ControlType.MasterDetail that pairs a data
 * consumer with a detail control.
 */
namespace UIT.Controls.Data
{
	using System;
	using System.Windows;
	using UIT.Controls;
	using UIT.Controls.Data;

	public class MasterDetail : Control
	{
		#region Properties **********************************************************************************************************************************************************
		/// <summary>
		/// Master and Detail are private auto-properties, so only code inside this class can read
		/// or set them.
		/// </summary>
		IDataConsumer Master { get; set; }
		IControl Detail { get; set; }
		#endregion

		#region IControl Members ****************************************************************************************************************************************************
		public override bool IsContainer
		{
			get { return false; }
		}

		public override ControlType Type
		{
			get { return ControlType.MasterDetail; }
		}
		#endregion
	}
}
