// Stand-in for Infragistics.Win UI elements: the element tree a control builds for a paint or a hit test
// (UIElement with context and descendants, image/text elements), its event args and the draw filter hook.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public class UIElement
    {
        private readonly object m_context;
        internal readonly List<UIElement> ChildElements = new List<UIElement>();
        internal UIElement Parent;
        internal Rectangle Rect;

        internal UIElement(UIElement parent, object context)
        {
            m_context = context;
            Parent = parent;
            if (parent != null)
                parent.ChildElements.Add(this);
        }

        // The object this element shows (a tree node, an appointment), inherited from the parent.
        public object GetContext()
        {
            for (UIElement e = this; e != null; e = e.Parent)
                if (e.m_context != null)
                    return e.m_context;
            return null;
        }

        public object GetContext(Type type)
        {
            for (UIElement e = this; e != null; e = e.Parent)
                if (e.m_context != null && type.IsInstanceOfType(e.m_context))
                    return e.m_context;
            return null;
        }

        public UIElement GetDescendant(Type type)
        {
            foreach (UIElement c in ChildElements)
            {
                if (type.IsInstanceOfType(c))
                    return c;
                UIElement d = c.GetDescendant(type);
                if (d != null)
                    return d;
            }
            return null;
        }
    }

    public class ImageUIElement : UIElement
    {
        internal ImageUIElement(UIElement parent, object context) : base(parent, context) { }
    }

    public class TextUIElement : UIElement
    {
        internal TextUIElement(UIElement parent, string text) : base(parent, null) { Text = text; }
        public string Text { get; set; }
    }

    public class EditorWithTextUIElement : UIElement
    {
        internal EditorWithTextUIElement(UIElement parent) : base(parent, null) { }
    }

    public class UIElementEventArgs : EventArgs
    {
        internal UIElementEventArgs(UIElement element) { Element = element; }
        public UIElement Element { get; private set; }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

    [Flags]
    public enum DrawPhase { BeforeDrawChildElements = 32 }

    public struct UIElementDrawParams
    {
        internal UIElementDrawParams(UIElement element, Graphics graphics) : this() { Element = element; Graphics = graphics; }
        public UIElement Element { get; private set; }
        /// <summary>
        /// Graphics is internal in this stub, while the Infragistics UIElementDrawParams exposes it
        /// publicly, so a draw filter outside this assembly cannot reach the graphics to paint
        /// with.
        /// </summary>
        internal Graphics Graphics { get; private set; }
    }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }
}
