// Stand-in for AjaxControlToolkit's CalendarExtender, which no registry here serves.
// It keeps only the properties the pages set. Clicking the PopupButtonID control opens the
// browser's own date picker without posting back, and the picked date is written into the
// TargetControlID text box in Format.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupButtonID { get; set; }
        public string Format { get; set; } = "dd/MM/yyyy";

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Control objTarget = NamingContainer.FindControl(TargetControlID);
            Control objButton = NamingContainer.FindControl(PopupButtonID);
            if (objTarget == null || objButton == null)
                return;

            // Registered through the ScriptManager so that it runs again after a partial postback
            // of the UpdatePanel holding the controls.
            string strScript = "(function(){var b=document.getElementById('" + objButton.ClientID + "'),t=document.getElementById('" + objTarget.ClientID + "'),p=document.getElementById('" + ClientID + "');" +
                "if(!b||!t||!p)return;" +
                "b.onclick=function(){if(p.showPicker)p.showPicker();else p.click();return false;};" +
                "p.onchange=function(){var d=p.value.split('-');if(d.length!=3)return;" +
                "t.value='" + Format.Replace("'", "\\'") + "'.replace('yyyy',d[0]).replace('MM',d[1]).replace('dd',d[2]);};})();";
            ScriptManager.RegisterStartupScript(this, typeof(CalendarExtender), ClientID, strScript, true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"date\" id=\"" + ClientID + "\" tabindex=\"-1\" style=\"position:absolute;width:1px;height:1px;opacity:0;border:0;padding:0\" />");
        }
    }
}
