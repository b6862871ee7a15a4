// Stand-in for the Ajax.NET library (namespace Ajax), which no package registry serves.
// RegisterTypeForAjax writes into the page a script object named after the class, with one
// function per [AjaxMethod] method; calling it posts the arguments to AjaxHandler (ajax.ashx in
// web.config), which calls the method on a new instance of the class and answers its return value
// as JSON, handed back to the page's script as the function's result.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Ajax
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute { }

    public static class Utility
    {
        public static void RegisterTypeForAjax(Type type)
        {
            ClientScriptManager script = ((Page)HttpContext.Current.Handler).ClientScript;
            script.RegisterClientScriptBlock(typeof(Utility), "AjaxCall",
                "function AjaxCall(t, m, a) { var x = new XMLHttpRequest(), p = new URLSearchParams({ type: t, method: m });" +
                " for (var i = 0; i < a.length; i++) p.append('a' + i, a[i]);" +
                " x.open('POST', '" + VirtualPathUtility.ToAbsolute("~/ajax.ashx") + "', false); x.send(p);" +
                " if (x.status != 200) throw new Error(x.responseText); return JSON.parse(x.responseText); }", true);
            script.RegisterClientScriptBlock(typeof(Utility), type.FullName, "var " + type.Name + " = {" + string.Join(",",
                type.GetMethods().Where(m => m.IsDefined(typeof(AjaxMethodAttribute), false)).Select(m =>
                    " " + m.Name + ": function() { return AjaxCall('" + type.FullName + "', '" + m.Name + "', arguments); }")) + " };", true);
        }
    }

    public class AjaxHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            Type type = BuildManager.GetType(context.Request.Form["type"], true);
            MethodInfo method = type.GetMethod(context.Request.Form["method"]);
            if (method == null || !method.IsDefined(typeof(AjaxMethodAttribute), false))
                throw new HttpException(404, "No Ajax method of that name");
            object[] args = method.GetParameters().Select((p, i) =>
                Convert.ChangeType(context.Request.Form["a" + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result = method.Invoke(Activator.CreateInstance(type), args);
            context.Response.ContentType = "application/json";
            context.Response.Write(new JavaScriptSerializer().Serialize(result));
        }
    }
}
