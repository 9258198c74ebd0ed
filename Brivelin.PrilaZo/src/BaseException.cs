/*
 * Defines an exception base class that records which assembly raised the error and which assembly
 * started the process, and puts both in its text. The public constructors capture the caller's
 * assembly and pass it to the internal constructor. That constructor fills the six string fields
 * through Initialize, then writes the message to Logging when asked to and logging is not set to
 * None. Message is sealed to return the ToString report, so anything that shows or logs Message
 * gets the assembly details along with the original text.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Brivelin.PrilaZo
{
    public class BaseException : Exception
    {
        /// <summary>
        /// Initialize sets these to empty strings when the source assembly is null.
        /// </summary>
        private string _callingCodeBase;
        private string _callingAssemblyFileTime;
        private string _callingAssemblyVersion;
        private string _callingAssemblyName;
        private string _mainAssemblyName;
        private string _mainAssemblyCodeBase;

        /// <summary>
        /// GetCallingAssembly is evaluated here, in the public constructor, so it names the
        /// assembly whose code created the exception rather than this library.
        /// </summary>
        public BaseException() : this(string.Empty, null, Assembly.GetCallingAssembly(), true) { }

        public BaseException(string message) :
            this(message, null, Assembly.GetCallingAssembly(), true) { }

        public BaseException(string message, Exception inner) : base(message, inner) { }

        internal BaseException(string message, Exception inner, Assembly callingAssembly, bool logException) :
            base(message, inner)
        {
            this.Initialize(callingAssembly);
            // The logged text is the full ToString report, because Message is overridden below.
            if (logException && (GlobalConfig.LoggingLevel != LoggingLevelType.None))
                Logging.Log(null, this.Message, LoggingType.ExceptionThrown);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Exception occured on {0} in :{1}", DateTime.Now, Environment.NewLine);
            sb.AppendFormat("Type:      {0}{1}", this.GetType(), Environment.NewLine);
            sb.AppendFormat("Assembly:  {0}{1}", this._callingAssemblyName, Environment.NewLine);
            sb.AppendFormat("Version:   {0}{1}", this._callingAssemblyVersion, Environment.NewLine);
            sb.AppendFormat("FileTime:  {0}{1}", this._callingAssemblyFileTime, Environment.NewLine);
            sb.AppendFormat("CodeBase:  {0}{1}", this._callingCodeBase,Environment.NewLine );
            sb.AppendFormat("Called by: {0}{1}", this._mainAssemblyName, Environment.NewLine);
            sb.AppendFormat("CodeBase:  {0}{1}", this._mainAssemblyCodeBase, Environment.NewLine);
            // base.Message is the text given to the constructor; writing this.Message here would
            // call ToString again without end.
            sb.AppendFormat("Message:   {0}{1}", base.Message, Environment.NewLine);
            return sb.ToString();
        }

        public sealed override string Message
        {
            get
            {
                return this.ToString();
            }
        }

        protected void Initialize(Assembly callingAssembly)
        {
            Assembly mainAssembly = BaseException.GetMainAssembly();
            if (mainAssembly != null)
            {
                this._mainAssemblyName = mainAssembly.FullName;
                this._mainAssemblyCodeBase = mainAssembly.CodeBase.Replace("file:///", string.Empty);
            }
            else
            {
                this._mainAssemblyName = string.Empty;
                this._mainAssemblyCodeBase = string.Empty;
            }

            if (callingAssembly != null)
            {
                this._callingCodeBase = callingAssembly.CodeBase.Replace("file:///", string.Empty);
                this._callingAssemblyFileTime = GetAssemblyFileTime(callingAssembly).ToString();
                this._callingAssemblyVersion = callingAssembly.GetName().Version.ToString();
                this._callingAssemblyName = callingAssembly.FullName;
            }
            else
            {
                this._callingCodeBase = string.Empty;
                this._callingAssemblyFileTime = string.Empty;
                this._callingAssemblyVersion = string.Empty;
                this._callingAssemblyName = string.Empty;
            }
        }

        protected static Assembly GetMainAssembly()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
                return Assembly.GetCallingAssembly();
            return assembly;
        }

        protected static DateTime GetAssemblyFileTime(Assembly assembly)
        {
            try
            {
                return System.IO.File.GetLastWriteTime(assembly.Location);
            }
            catch
            {
                // Any failure to read the file time yields DateTime.MaxValue in place of a real
                // date.
                return DateTime.MaxValue;
            }
        }
    }
}
