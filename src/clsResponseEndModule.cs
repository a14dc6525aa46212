using System;
using System.Threading;
using System.Web;
using System.Web.UI;

namespace ulbempworkplan
{
    /// <summary>
    /// clsResponseEndModule: under Mono the ThreadAbortException of Response.End is at times not
    /// raised again after the catch block that logged it, so a page went on to render its HTML
    /// after the bytes of a CSV or Excel download. A page whose abort is still pending renders
    /// nothing more.
    /// </summary>
    public class clsResponseEndModule : IHttpModule
    {
        public void Init(HttpApplication objApplication)
        {
            objApplication.PreRequestHandlerExecute += (sender, e) =>
            {
                Page objPage = objApplication.Context.Handler as Page;
                if (objPage != null)
                {
                    objPage.PreRenderComplete += (objSender, objArgs) =>
                    {
                        if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
                        {
                            Thread.ResetAbort();
                            objPage.Visible = false;
                        }
                    };
                }
            };
        }

        public void Dispose()
        {
        }
    }
}
