using System;
using System.Windows.Forms;
using Envelomat;

/// <summary>
/// Shows errors to the user and reports them to the licence web service through one sender made
/// with the program's stat value.
/// </summary>
public static class C_Exception
{
	private static C_ExceptionSender _sender;

	private static C_ExceptionSender Sender
	{
		get
		{
			if (_sender == null)
			{
				_sender = new C_ExceptionSender(Program.StatValue);
			}
			return _sender;
		}
	}

	/// <summary>
	/// Shows the message of the filtered exception; sendReport also queues a report of it.
	/// </summary>
	public static void ShowException(Exception exception, bool sendReport)
	{
		MessageBox.Show(C_ExceptionFilter.Check(exception).Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		if (sendReport)
		{
			Sender.Send(exception);
		}
	}

	/// <summary>
	/// Queues a report of the exception without a message box.
	/// </summary>
	public static void ExceptionSave(Exception exception)
	{
		Sender.Send(exception);
	}
}
