/*
 * Notification is a plain data holder for a message's title, description, type and whether it must
 * be dismissed explicitly. It has no behavior of its own.
 */
namespace UIT.Notifications
{
    using System;
	using System.ComponentModel;
	using System.Windows;
	using UIT.Markup;
	using System.Diagnostics.Contracts;
    using nAcl.UIT;

	public class Notification : INotification
	{
		#region Properties **********************************************************************************************************************************************************
		public string Title {get;set;}

		public string Description {get;set;}

		public NotificationTypes Type {get;set;}

		public bool RequiresExplicitDismiss {get;set;}
		#endregion
	}
}
