// Stand-in for the J# class library (vjslib): java.awt components (Component, Container, Panel, Window, Frame,
// Dialog, Label, Button, Scrollbar). They keep their state and paint through java.awt.Graphics; no native window is opened.
using System.Collections.Generic;
using java.awt.@event;

namespace java.awt
{
	/// <summary>
	/// Components keep their bounds, colours, fonts and listeners, and draw into a window's
	/// off-screen backing image: getGraphics walks up the parent chain to that image, translating
	/// and clipping at each level. dispatchEvent passes each event to processEvent, and each class
	/// sends the event types it knows to its own listeners. Unlike AWT's LayoutManager, this one
	/// declares no methods.
	/// </summary>
	public interface LayoutManager
	{
	}

	public abstract class Component : java.awt.image.ImageObserver
	{
		private int x, y, width, height;
		private bool visible = true;
		private Color background, foreground;
		private Font font;
		internal Container parent;
		private readonly List<MouseListener> mouseListeners = new List<MouseListener>();

		protected Component()
		{
		}

		public virtual Container getParent() { return parent; }

		public virtual void setBounds(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public virtual Rectangle getBounds() { return new Rectangle(x, y, width, height); }
		public virtual void setSize(int width, int height) { setBounds(x, y, width, height); }
		public virtual Dimension getSize() { return new Dimension(width, height); }
		public virtual void setLocation(int x, int y) { setBounds(x, y, width, height); }

		public virtual void setVisible(bool b) { visible = b; }
		public virtual bool isVisible() { return visible; }

		/// <summary>Showing means visible inside a visible window chain, as in AWT.</summary>
		public virtual bool isShowing()
		{
			return visible && (this is Window || (parent != null && parent.isShowing()));
		}

		/// <summary>Colours and font that are not set come from the parent, as in AWT.</summary>
		public virtual Color getBackground() { return background != null || parent == null ? background : parent.getBackground(); }
		public virtual void setBackground(Color c) { background = c; }
		public virtual Color getForeground() { return foreground != null || parent == null ? foreground : parent.getForeground(); }
		public virtual void setForeground(Color c) { foreground = c; }
		public virtual Font getFont() { return font != null || parent == null ? font : parent.getFont(); }
		public virtual void setFont(Font f) { font = f; }

		public virtual Toolkit getToolkit() { return Toolkit.getDefaultToolkit(); }
		public virtual FontMetrics getFontMetrics(Font font) { return getToolkit().getFontMetrics(font); }

		/// <summary>An off-screen image filled with this component's background.</summary>
		public virtual Image createImage(int width, int height)
		{
			// AWT returns null here for a component that is not displayable. This stub always
			// returns an image, sized at least 1 by 1.
			return BitmapImage.CreateOffscreen(width, height, getBackground());
		}

		public virtual Image createImage(java.awt.image.ImageProducer producer)
		{
			return getToolkit().createImage(producer);
		}

		/// <summary>
		/// A Graphics on the window's backing image, translated and clipped to this component; null when
		/// the component is not showing.
		/// </summary>
		public virtual Graphics getGraphics()
		{
			if (!isShowing())
				return null;
			if (this is Window)
				return ((Window)this).GetBackingGraphics();
			Graphics g = parent.getGraphics();
			if (g == null)
				return null;
			Graphics cg = g.create(x, y, width, height);
			PrepareGraphics(cg);
			return cg;
		}

		internal void PrepareGraphics(Graphics g)
		{
			g.setColor(getForeground());
			g.setFont(getFont());
		}

		public virtual void paint(Graphics g)
		{
		}

		/// <summary>Clears to the background, then paints.</summary>
		public virtual void update(Graphics g)
		{
			Color bg = getBackground();
			if (bg != null)
			{
				Color fg = g.getColor();
				g.setColor(bg);
				g.fillRect(0, 0, width, height);
				g.setColor(fg);
			}
			paint(g);
		}

		/// <summary>Repaints at once onto the window's backing image when showing; nothing otherwise.</summary>
		public virtual void repaint()
		{
			Graphics g = getGraphics();
			if (g != null)
			{
				update(g);
				g.dispose();
			}
		}

		public virtual void addMouseListener(MouseListener l) { if (l != null) mouseListeners.Add(l); }

		/// <summary>Delivers an event to this component's listeners.</summary>
		public void dispatchEvent(AWTEvent e)
		{
			processEvent(e);
		}

		protected virtual void processEvent(AWTEvent e)
		{
			if (e is MouseEvent)
				processMouseEvent((MouseEvent)e);
		}

		protected virtual void processMouseEvent(MouseEvent e)
		{
			foreach (MouseListener l in mouseListeners.ToArray())
			{
				switch (e.getID())
				{
					case MouseEvent.MOUSE_CLICKED: l.mouseClicked(e); break;
					case MouseEvent.MOUSE_PRESSED: l.mousePressed(e); break;
					case MouseEvent.MOUSE_RELEASED: l.mouseReleased(e); break;
					case MouseEvent.MOUSE_ENTERED: l.mouseEntered(e); break;
					case MouseEvent.MOUSE_EXITED: l.mouseExited(e); break;
				}
			}
		}

		/// <summary>Paints the component as its native peer would: background first, then paint.</summary>
		internal virtual void PaintAsPeer(Graphics g)
		{
			PrepareGraphics(g);
			update(g);
		}
	}

	public class Container : Component
	{
		private readonly List<Component> children = new List<Component>();
		private LayoutManager layout;

		public virtual Component add(Component comp)
		{
			if (comp.parent != null)
				comp.parent.remove(comp);
			children.Add(comp);
			comp.parent = this;
			return comp;
		}

		public virtual void remove(Component comp)
		{
			if (children.Remove(comp))
				comp.parent = null;
		}

		public virtual Component getComponent(int n) { return children[n]; }

		/// <summary>
		/// The manager is only stored and is never asked to place children, unlike AWT. Children
		/// keep whatever bounds were set on them.
		/// </summary>
		public virtual void setLayout(LayoutManager mgr) { layout = mgr; }

		public virtual Insets getInsets() { return new Insets(0, 0, 0, 0); }

		/// <summary>Paints the visible children, each in its own bounds, in the order they were added.</summary>
		public override void paint(Graphics g)
		{
			// AWT's Container.paint paints only lightweight children and leaves native components
			// to their peers. This stub paints every visible child itself through PaintAsPeer.
			foreach (Component c in children.ToArray())
			{
				if (!c.isVisible())
					continue;
				Rectangle r = c.getBounds();
				Graphics cg = g.create(r.x, r.y, r.width, r.height);
				c.PaintAsPeer(cg);
				cg.dispose();
			}
		}
	}

	public class Panel : Container
	{
	}

	public class Window : Container
	{
		private readonly List<WindowListener> windowListeners = new List<WindowListener>();
		private Image backing;
		private bool opened;

		/// <summary>A window is hidden until shown; its parent is its owner.</summary>
		public Window(Frame owner)
		{
			base.setVisible(false);
			parent = owner;
		}

		public override bool isShowing() { return isVisible(); }

		public virtual void addWindowListener(WindowListener l) { if (l != null) windowListeners.Add(l); }

		/// <summary>Showing paints the window into its backing image; the first show reports windowOpened.</summary>
		public override void setVisible(bool b)
		{
			base.setVisible(b);
			if (b)
			{
				backing = null;
				repaint();
				if (!opened)
				{
					opened = true;
					// AWT posts WINDOW_OPENED to the event queue. Here the listeners run
					// synchronously, inside setVisible, after the first repaint.
					dispatchEvent(new WindowEvent(this, WindowEvent.WINDOW_OPENED));
				}
			}
		}

		internal Graphics GetBackingGraphics()
		{
			Dimension d = getSize();
			if (backing == null || backing.getWidth(null) != System.Math.Max(d.width, 1) || backing.getHeight(null) != System.Math.Max(d.height, 1))
				backing = createImage(d.width, d.height);
			Graphics g = backing.getGraphics();
			PrepareGraphics(g);
			return g;
		}

		protected override void processEvent(AWTEvent e)
		{
			if (e is WindowEvent)
				processWindowEvent((WindowEvent)e);
			else
				base.processEvent(e);
		}

		protected virtual void processWindowEvent(WindowEvent e)
		{
			foreach (WindowListener l in windowListeners.ToArray())
			{
				switch (e.getID())
				{
					case WindowEvent.WINDOW_OPENED: l.windowOpened(e); break;
					case WindowEvent.WINDOW_CLOSING: l.windowClosing(e); break;
					case WindowEvent.WINDOW_CLOSED: l.windowClosed(e); break;
					case WindowEvent.WINDOW_ICONIFIED: l.windowIconified(e); break;
					case WindowEvent.WINDOW_DEICONIFIED: l.windowDeiconified(e); break;
					case WindowEvent.WINDOW_ACTIVATED: l.windowActivated(e); break;
					case WindowEvent.WINDOW_DEACTIVATED: l.windowDeactivated(e); break;
				}
			}
		}
	}

	public class Frame : Window
	{
		private string title;

		public Frame() : this("") { }

		public Frame(string title) : base(null)
		{
			this.title = title;
		}
	}

	/// <summary>setVisible does not block for a modal dialog: there is no user to close it.</summary>
	public class Dialog : Window
	{
		private string title;
		private bool modal;
		private bool resizable = true;

		public Dialog(Frame parent) : this(parent, "", false) { }

		public Dialog(Frame parent, string title, bool modal) : base(parent)
		{
			this.title = title;
			this.modal = modal;
		}

		public virtual void setTitle(string title) { this.title = title; }
		public virtual void setResizable(bool resizable) { this.resizable = resizable; }
	}

	public class Label : Component
	{
		public const int LEFT = 0;
		public const int CENTER = 1;
		public const int RIGHT = 2;
		private string text;
		private int alignment;

		public Label() : this("", LEFT) { }

		public Label(string text, int alignment)
		{
			this.text = text;
			this.alignment = alignment;
		}

		public virtual void setText(string text)
		{
			this.text = text;
			repaint();
		}

		public virtual void setAlignment(int alignment) { this.alignment = alignment; }

		/// <summary>Draws the text on one line, centred vertically and placed by the alignment.</summary>
		public override void paint(Graphics g)
		{
			// AWT's Label does not override paint, because its native peer draws the text. This
			// stub draws the text in paint, so a subclass that calls super.paint also gets the
			// text.
			if (string.IsNullOrEmpty(text))
				return;
			FontMetrics fm = g.getFontMetrics();
			Dimension d = getSize();
			int w = fm.stringWidth(text);
			int tx = alignment == CENTER ? (d.width - w) / 2 : alignment == RIGHT ? d.width - w : 0;
			int ty = (d.height - fm.getHeight()) / 2 + fm.getAscent();
			g.drawString(text, tx, ty);
		}
	}

	public class Button : Component
	{
		private string label;
		private readonly List<ActionListener> actionListeners = new List<ActionListener>();

		public Button() : this("") { }

		public Button(string label)
		{
			this.label = label;
		}

		public virtual void setLabel(string label)
		{
			this.label = label;
			repaint();
		}

		/// <summary>The command is the label.</summary>
		public virtual string getActionCommand() { return label; }

		public virtual void addActionListener(ActionListener l) { if (l != null) actionListeners.Add(l); }

		protected override void processEvent(AWTEvent e)
		{
			if (e is ActionEvent)
				processActionEvent((ActionEvent)e);
			else
				base.processEvent(e);
		}

		protected virtual void processActionEvent(ActionEvent e)
		{
			foreach (ActionListener l in actionListeners.ToArray())
				l.actionPerformed(e);
		}

		/// <summary>A clicked button reports its action, as the native button does.</summary>
		protected override void processMouseEvent(MouseEvent e)
		{
			base.processMouseEvent(e);
			if (e.getID() == MouseEvent.MOUSE_CLICKED)
				processActionEvent(new ActionEvent(this, ActionEvent.ACTION_PERFORMED, getActionCommand(), e.getModifiers()));
		}

		/// <summary>A raised box with the label centred.</summary>
		public override void paint(Graphics g)
		{
			Dimension d = getSize();
			g.drawRect(0, 0, d.width - 1, d.height - 1);
			if (string.IsNullOrEmpty(label))
				return;
			FontMetrics fm = g.getFontMetrics();
			g.drawString(label, (d.width - fm.stringWidth(label)) / 2, (d.height - fm.getHeight()) / 2 + fm.getAscent());
		}
	}

	public interface Adjustable
	{
	}

	/// <summary>The value stays within minimum .. maximum - visible amount, as in AWT.</summary>
	public class Scrollbar : Component, Adjustable
	{
		public const int HORIZONTAL = 0;
		private int orientation, value, visibleAmount, minimum, maximum;
		private readonly List<AdjustmentListener> adjustmentListeners = new List<AdjustmentListener>();

		public Scrollbar(int orientation, int value, int visible, int minimum, int maximum)
		{
			this.orientation = orientation;
			setValues(value, visible, minimum, maximum);
		}

		public virtual void setValues(int value, int visible, int minimum, int maximum)
		{
			if (maximum <= minimum)
				maximum = minimum + 1;
			if (visible > maximum - minimum)
				visible = maximum - minimum;
			if (visible < 1)
				visible = 1;
			if (value < minimum)
				value = minimum;
			if (value > maximum - visible)
				value = maximum - visible;
			this.value = value;
			visibleAmount = visible;
			this.minimum = minimum;
			this.maximum = maximum;
		}

		public virtual int getValue() { return value; }
		public virtual void setValue(int v) { setValues(v, visibleAmount, minimum, maximum); }

		public virtual void addAdjustmentListener(AdjustmentListener l) { if (l != null) adjustmentListeners.Add(l); }

		protected override void processEvent(AWTEvent e)
		{
			if (e is AdjustmentEvent)
				processAdjustmentEvent((AdjustmentEvent)e);
			else
				base.processEvent(e);
		}

		protected virtual void processAdjustmentEvent(AdjustmentEvent e)
		{
			foreach (AdjustmentListener l in adjustmentListeners.ToArray())
				l.adjustmentValueChanged(e);
		}

		/// <summary>A track with the thumb sized and placed by the visible amount and value.</summary>
		public override void paint(Graphics g)
		{
			Dimension d = getSize();
			g.drawRect(0, 0, d.width - 1, d.height - 1);
			int range = maximum - minimum;
			int length = orientation == HORIZONTAL ? d.width : d.height;
			int start = (int)((long)(value - minimum) * length / range);
			int size = System.Math.Max(1, (int)((long)visibleAmount * length / range));
			if (orientation == HORIZONTAL)
				g.fillRect(start, 0, size, d.height);
			else
				g.fillRect(0, start, d.width, size);
		}
	}
}
