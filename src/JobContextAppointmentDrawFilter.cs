/*
 * Rewrites the caption of each day-view appointment just before its text is painted. The caption
 * becomes the name of the JobContext held in the appointment's Tag, or "Problem" when the Tag is
 * empty. The filter asks for a single draw phase. In that phase it only changes element text, and
 * it leaves all drawing to the control.
 */
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win;


namespace SQLjm
{
    public class JobContextAppointmentDrawFilter : IUIElementDrawFilter
    {
        public JobContextAppointmentDrawFilter()
        {

        }

        #region IUIElementDrawFilter Members
        DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // Asking only for BeforeDrawChildElements makes DrawElement run before the child text
            // elements paint, so the changed Text is the one drawn.
            return DrawPhase.BeforeDrawChildElements;
        }
        bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            if (drawParams.Element is Infragistics.Win.UltraWinSchedule.DayView.AppointmentUIElement)
            {
                Infragistics.Win.UltraWinSchedule.DayView.AppointmentUIElement ape = (Infragistics.Win.UltraWinSchedule.DayView.AppointmentUIElement)drawParams.Element;
                // Elements with no Appointment in their context are left as they are.
                Appointment a = (Appointment)ape.GetContext(typeof(Appointment));
                if (a != null)
                {
                    // This cast throws if the Tag holds anything other than a JobContext.
                    JobContext context = (JobContext)a.Tag;
                    if (context != null)
                    {
                        EditorWithTextUIElement editorUI = drawParams.Element.GetDescendant(typeof(Infragistics.Win.EditorWithTextUIElement)) as EditorWithTextUIElement;
                        // editorUI is dereferenced without a check, so this assumes any tagged
                        // appointment element contains an editor text element.
                        TextUIElement tui = editorUI.GetDescendant(typeof(TextUIElement)) as TextUIElement;
                        if (tui != null)
                        {
                            tui.Text = context.Name;
                        }
                    }
                    else
                    {
                        // This branch searches for any TextUIElement descendant directly, rather
                        // than going through an editor element.
                        TextUIElement tui = drawParams.Element.GetDescendant(typeof(TextUIElement)) as TextUIElement;
                        if (tui != null)
                        {
                            tui.Text = "Problem";
                        }

                    }
                }
            }
            // Returning false lets the control carry on with its default drawing, now using the
            // changed text.
            return false;
        }
        #endregion
    }
}
