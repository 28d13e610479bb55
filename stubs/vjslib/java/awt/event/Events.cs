// Stand-in for the J# class library (vjslib): java.awt.AWTEvent and the java.awt.event events, listeners and adapters.
namespace java.awt
{
	public abstract class AWTEvent
	{
		protected object source;
		protected int id;

		/// <summary>
		/// A null source is accepted and stored here, where Java's EventObject constructor, which
		/// AWTEvent builds on, throws IllegalArgumentException.
		/// </summary>
		protected AWTEvent(object source, int id)
		{
			this.source = source;
			this.id = id;
		}

		public virtual object getSource() { return source; }
		public virtual int getID() { return id; }
	}
}

namespace java.awt.@event
{
	public class ActionEvent : AWTEvent
	{
		public const int ACTION_PERFORMED = 1001;
		private string actionCommand;
		private int modifiers;

		/// <summary>
		/// The command and modifiers are stored but cannot be read back, as this stub has no
		/// getActionCommand or getModifiers, unlike Java's ActionEvent.
		/// </summary>
		public ActionEvent(object source, int id, string command, int modifiers) : base(source, id)
		{
			actionCommand = command;
			this.modifiers = modifiers;
		}
	}

	public class ComponentEvent : AWTEvent
	{
		public ComponentEvent(Component source, int id) : base(source, id) { }
	}

	public abstract class InputEvent : ComponentEvent
	{
		private long when;
		private int modifiers;

		internal InputEvent(Component source, int id, long when, int modifiers) : base(source, id)
		{
			this.when = when;
			this.modifiers = modifiers;
		}

		public virtual int getModifiers() { return modifiers; }
	}

	public class MouseEvent : InputEvent
	{
		public const int MOUSE_CLICKED = 500;
		public const int MOUSE_PRESSED = 501;
		public const int MOUSE_RELEASED = 502;
		public const int MOUSE_ENTERED = 504;
		public const int MOUSE_EXITED = 505;
		private int x;
		private int y;
		private int clickCount;
		private bool popupTrigger;

		/// <summary>
		/// clickCount and popupTrigger are stored but cannot be read back, as this stub has no
		/// getClickCount or isPopupTrigger, unlike Java's MouseEvent.
		/// </summary>
		public MouseEvent(Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger)
			: base(source, id, when, modifiers)
		{
			this.x = x;
			this.y = y;
			this.clickCount = clickCount;
			this.popupTrigger = popupTrigger;
		}

		public virtual int getX() { return x; }
		public virtual int getY() { return y; }
	}

	public class WindowEvent : ComponentEvent
	{
		public const int WINDOW_OPENED = 200;
		public const int WINDOW_CLOSING = 201;
		public const int WINDOW_CLOSED = 202;
		public const int WINDOW_ICONIFIED = 203;
		public const int WINDOW_DEICONIFIED = 204;
		public const int WINDOW_ACTIVATED = 205;
		public const int WINDOW_DEACTIVATED = 206;

		public WindowEvent(Window source, int id) : base(source, id) { }
	}

	public class AdjustmentEvent : AWTEvent
	{
		public const int ADJUSTMENT_VALUE_CHANGED = 601;
		public const int TRACK = 5;
		private int adjustmentType;
		private int value;

		public AdjustmentEvent(Adjustable source, int id, int type, int value) : base(source, id)
		{
			adjustmentType = type;
			this.value = value;
		}
	}

	public interface AdjustmentListener : java.util.EventListener
	{
		void adjustmentValueChanged(AdjustmentEvent e);
	}

	public interface ActionListener : java.util.EventListener
	{
		void actionPerformed(ActionEvent e);
	}

	public interface MouseListener : java.util.EventListener
	{
		void mouseClicked(MouseEvent e);
		void mousePressed(MouseEvent e);
		void mouseReleased(MouseEvent e);
		void mouseEntered(MouseEvent e);
		void mouseExited(MouseEvent e);
	}

	public interface WindowListener : java.util.EventListener
	{
		void windowOpened(WindowEvent e);
		void windowClosing(WindowEvent e);
		void windowClosed(WindowEvent e);
		void windowIconified(WindowEvent e);
		void windowDeiconified(WindowEvent e);
		void windowActivated(WindowEvent e);
		void windowDeactivated(WindowEvent e);
	}

	public abstract class MouseAdapter : MouseListener
	{
		public virtual void mouseClicked(MouseEvent e) { }
		public virtual void mousePressed(MouseEvent e) { }
		public virtual void mouseReleased(MouseEvent e) { }
		public virtual void mouseEntered(MouseEvent e) { }
		public virtual void mouseExited(MouseEvent e) { }
	}

	public abstract class WindowAdapter : WindowListener
	{
		public virtual void windowOpened(WindowEvent e) { }
		public virtual void windowClosing(WindowEvent e) { }
		public virtual void windowClosed(WindowEvent e) { }
		public virtual void windowIconified(WindowEvent e) { }
		public virtual void windowDeiconified(WindowEvent e) { }
		public virtual void windowActivated(WindowEvent e) { }
		public virtual void windowDeactivated(WindowEvent e) { }
	}
}
