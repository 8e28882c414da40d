using System;
using System.Reflection;

namespace CSnet.Tests
{
    // Zugriff der Tests auf private Felder (Steuerelemente) und Handler der Formulare
    static class Reflect
    {
        /// <summary>
        /// Includes Static and Public, so one lookup finds private controls as well as public
        /// members.
        /// </summary>
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        // Feld des Objekts, auch aus einer Basisklasse (z.B. FormularVorlage)
        public static T Get<T>(object o, string name)
        {
            // GetField does not return private fields declared in a base class even with
            // NonPublic, hence the walk up BaseType.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, Flags);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // Unwraps the invocation wrapper so a test sees the handler's own exception type. An
            // unknown name makes GetMethod return null and fails here.
            try { return o.GetType().GetMethod(name, Flags).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        // Ruft einen Click-Handler auf, wie es ein Klick des Benutzers täte
        public static void Click(object o, string handler)
        {
            // sender is null, so handlers must not rely on it.
            Call(o, handler, null, EventArgs.Empty);
        }
    }
}
