// Stand-in for the full program's sign-in: puts the given USER_ID into Session["LoginUserId"]
// and goes to mainpage1.aspx. No password.
using System.Web;
using System.Web.SessionState;

public class SignIn : IHttpHandler, IRequiresSessionState
{
  public bool IsReusable { get { return true; } }

  public void ProcessRequest(HttpContext context)
  {
    context.Session["LoginUserId"] = context.Request["USER_ID"];
    context.Response.Redirect("mainpage1.aspx");
  }
}
