/*
 * Reports facts about the running process and host, and builds a plain-text error report from
 * them. The two flags are computed once, when the class is first used, and never change
 * afterwards. CreateErrorReport reads the calling method, its declaring type and its assembly from
 * a stack frame. It then calls the parameterless GetOperatingSystemDescription, which reads
 * Environment.OSVersion and passes it to the overload that turns platform and version numbers into
 * a name.
 */
namespace NORREFEN.Common.Runtime
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Text;

    public static class RuntimeEnvironment
    {
        /// <summary>
        /// Placeholder kept in a report field when the stack frame does not yield that method, type
        /// or assembly name.
        /// </summary>
        private const string UnknownText = "Unknown";

        /// <summary>
        /// True when Type.GetType can resolve a type named Mono.Runtime.
        /// </summary>
        public static bool IsRunningOnMono { get; } =
            Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Unix and MacOSX count as Unix. The raw value 128 also counts, compared through an int
        /// cast because PlatformID names no member with that value.
        /// </summary>
        public static bool IsRunningOnUnix { get; } =
            Environment.OSVersion.Platform == PlatformID.Unix ||
            Environment.OSVersion.Platform == PlatformID.MacOSX ||
            (int)Environment.OSVersion.Platform == 128;

        /// <summary>
        /// Any exception from reading Environment.OSVersion becomes the lowercase text unknown
        /// instead of propagating; otherwise the work goes to the overload below.
        /// </summary>
        public static string GetOperatingSystemDescription()
        {
            string osDescription;

            OperatingSystem os = null;
            try
            {
                os = Environment.OSVersion;
            }
            catch
            {
                osDescription = "unknown";
                return osDescription;
            }
            osDescription = GetOperatingSystemDescription(os);
            return osDescription;
        }

        /// <summary>
        /// Returns an empty string for null. An unmatched version number under a known Windows
        /// platform leaves the name empty. Platforms outside the switch, such as Unix, fall back to
        /// VersionString. Example: Win32NT with version 5.1 branches on Major 5, then Minor 1, and
        /// gives Windows XP.
        /// </summary>
        public static string GetOperatingSystemDescription(OperatingSystem systemInstance)
        {
            string ourputCode = "";

            if (systemInstance == null)
            {
                return ourputCode;
            }

            switch (systemInstance.Platform)
            {
                case PlatformID.Win32S:
                    ourputCode = "Win32s on Windows 3.1";
                    break;

                case PlatformID.Win32Windows:
                    // The Win32Windows family is told apart by minor version alone: 0, 10 and 90.
                    switch (systemInstance.Version.Minor)
                    {
                        case 0:
                            ourputCode = "Windows 95";
                            break;

                        case 10:
                            ourputCode = "Windows 98";
                            break;

                        case 90:
                            ourputCode = "Windows Me";
                            break;
                    }
                    break;

                case PlatformID.Win32NT:
                    // NT versions branch first on Major. Majors 5 and 6 then branch on Minor,
                    // while major 10 is named without checking Minor.
                    switch (systemInstance.Version.Major)
                    {
                        case 3:
                            ourputCode = "Windows NT 3.51";
                            break;

                        case 4:
                            ourputCode = "Windows NT 4.0";
                            break;

                        case 5:
                            switch (systemInstance.Version.Minor)
                            {
                                case 0:
                                    ourputCode = "Windows 2000";
                                    break;

                                case 1:
                                    ourputCode = "Windows XP";
                                    break;

                                case 2:
                                    ourputCode = "Windows Server 2003";
                                    break;

                            }
                            break;

                        case 6:
                            switch (systemInstance.Version.Minor)
                            {
                                case 0:
                                    ourputCode = "Windows Vista/Server 2008";
                                    break;

                                case 1:
                                    ourputCode = "Windows 7/Server 2008";
                                    break;

                                case 2:
                                    ourputCode = "Windows 8/Server 2012";
                                    break;

                            }
                            break;

                        case 10:
                            ourputCode = "Windows 10/Server 2016";
                            break;
                    }
                    break;

                case PlatformID.WinCE:
                    ourputCode = "Windows CE";
                    break;

                default:
                    ourputCode = systemInstance.VersionString;
                    break;
            }

            // When a service pack is reported it is appended, so version 5.1 with Service Pack 3
            // gives Windows XP running Service Pack 3 followed by a space.
            if (!string.IsNullOrEmpty(systemInstance.ServicePack))
                ourputCode = ourputCode + " running " + systemInstance.ServicePack + " ";

            return ourputCode;
        }

        /// <summary>
        /// skipFrames picks which frame is described: 0 is this method and 1 is its direct caller.
        /// A null message is written as an empty line, and the exception section is left out when
        /// ex is null.
        /// </summary>
        public static string CreateErrorReport(string message, Exception ex, int skipFrames)
        {
            StackFrame stackFrame;

            string methodDescription, typeDescription, assemblyDescription, userName;

            StringBuilder errDetails;
            MethodBase method;
            Type type;
            bool hasMethod;
            Assembly assembly = null;
            AssemblyName assemblyName;

            if (message == null)
            {
                message = string.Empty;
            }

            // The frame is counted from inside this method, not from where ex was thrown.
            stackFrame = new StackFrame(skipFrames);

            // Each field stays Unknown unless every step of the chain succeeds: method, then
            // declaring type, then assembly, then assembly name. A null at any step leaves that
            // field and all later ones as Unknown.
            methodDescription = UnknownText;
            typeDescription = UnknownText;
            assemblyDescription = UnknownText;

            if (stackFrame != null)
            {
                method = stackFrame.GetMethod();

                if (method != null)
                {
                    // MethodBase.ToString adds the signature, so this reads like Run (Void
                    // Run(System.String)).
                    methodDescription = method.Name + " (" + method.ToString() + ")";
                    type = method.DeclaringType;
                    hasMethod = type != null;

                    if (hasMethod)
                    {
                        typeDescription = type.Name + " (" + type.FullName + ")";
                        assembly = type.Assembly;

                        if (assembly != null)
                        {
                            assemblyName = assembly.GetName();
                            if (assemblyName != null)
                            {
                                // The assembly entry spans two lines: the simple and full names,
                                // then the manifest module's ScopeName.
                                assemblyDescription = assemblyName.Name + " (" + assemblyName.FullName + ")" + Environment.NewLine;
                                assemblyDescription = assemblyDescription + "On file " + assembly.ManifestModule.ScopeName + " ";
                            }
                        }
                    }
                }
            }

            userName = Environment.UserName;

            if (!string.IsNullOrEmpty(Environment.UserDomainName))
            {
                userName = Environment.UserDomainName + @"\" + Environment.UserName;
            }

            errDetails = new StringBuilder();

            errDetails.AppendLine("ERROR REPORT:");
            // OS INFO holds the machine name, the friendly OS description and the raw OSVersion
            // text. The timestamp is local time.
            errDetails.AppendLine(string.Format("CREATED AT: {0}, USER ACCOUNT: {1}, OS INFO: {2} running {3} ({4})",
                DateTime.Now, userName, Environment.MachineName, GetOperatingSystemDescription(), Environment.OSVersion));
            errDetails.AppendLine();
            errDetails.AppendLine("EXCEPTION OCCURRED IN MANAGED MODULE OF ASSEMBLY: ");
            errDetails.AppendLine(assemblyDescription);
            errDetails.AppendLine();
            errDetails.AppendLine("TYPE:");
            errDetails.AppendLine(typeDescription);
            errDetails.AppendLine();
            errDetails.AppendLine("METHOD:");
            errDetails.AppendLine(methodDescription);
            errDetails.AppendLine();
            errDetails.AppendLine("MESSAGE:");
            errDetails.AppendLine(message);

            // Only the exception's own Message and StackTrace are written, so inner exceptions are
            // not included.
            if (ex != null)
            {
                errDetails.AppendLine();
                errDetails.AppendLine("EXCEPTION: ");
                errDetails.AppendLine(ex.Message);
                errDetails.AppendLine();
                errDetails.AppendLine("STACK TRACE:");
                errDetails.AppendLine(ex.StackTrace);
            }

            string completeReport = errDetails.ToString();
            return completeReport;
        }
    }
}
