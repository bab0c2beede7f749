/*
 * Page whose click handler finds the TextBox named tb_my and sets its Text to Success.
 */
using System;
using UIT.Controls.Containers;
using UIT.Sample;
using UIT.Controls.Input;
using UIT.Controls;

namespace UIT.Sample
{
	public class MyFirstPage : Page
	{
		public void TestClick(object sender, EventArgs e)
		{
			FindControl<TextBox>("tb_my").Text = "Success";
		}
	}
}
