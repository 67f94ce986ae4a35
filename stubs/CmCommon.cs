// Stand-in for the host's Codice.CM.Common assembly (Plastic SCM): only the members that
// the extension library calls. The real host brings its own; this lets the library build and run.
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Threading;

namespace Codice.CM.Common
{
    public class WorkspaceInfo
    {
    }

    public class RepositoryInfo
    {
        public RepositoryInfo(string name)
        {
            mName = name;
        }

        public string Name
        {
            get { return mName; }
        }

        string mName;
    }

    public class Localization
    {
        // Returns the text of a key, or "" when there is no text for it.
        public static string GetString(string key)
        {
            string text = mTexts[key] as string;
            return text == null ? string.Empty : text;
        }

        // Gives a new thread the culture of the thread that creates it.
        public static void SetThreadCulture(Thread thread)
        {
            thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        }

        static Hashtable BuildTexts()
        {
            Hashtable texts = new Hashtable();
            texts["TEST_CONNECTION_SUCCESS"] = "The connection test succeeded.";
            texts["TEST_CONNECTION_FAILED"] = "The connection test failed: {0}";
            texts["ASSEMBLY_DIFFERENT_LOCATION"] =
                "The configuration of {0} can't be read or written. Check that the assembly is at {1}.";
            texts["FIELD_EMPTY"] = "The field '{0}' can't be empty.";
            texts["BRANCH_PREFIX_MISSING"] = "The branch prefix is missing.";
            return texts;
        }

        static Hashtable mTexts = BuildTexts();
    }

    [Serializable]
    public class CmException : Exception
    {
        public CmException(string messageId)
            : this(messageId, (Exception)null, (object[])null) { }

        public CmException(string messageId, params object[] args)
            : this(messageId, (Exception)null, args) { }

        public CmException(string messageId, Exception innerException)
            : this(messageId, innerException, (object[])null) { }

        public CmException(string messageId, Exception innerException, params object[] args)
            : base(messageId, innerException)
        {
            mKeyMessage = messageId;
            mArgs = args;
        }

        public CmException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            mKeyMessage = info.GetString("KeyMessage");
            mArgs = (object[])info.GetValue("Args", typeof(object[]));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("KeyMessage", mKeyMessage);
            info.AddValue("Args", mArgs, typeof(object[]));
        }

        public string KeyMessage
        {
            get { return mKeyMessage; }
        }

        public object[] GetExceptionArguments()
        {
            return mArgs;
        }

        // Formats a localized text with the exception's arguments.
        public string GetTextForLocalization(string text)
        {
            if (mArgs == null)
                return text;
            return string.Format(text, mArgs);
        }

        string mKeyMessage;
        object[] mArgs;
    }
}
