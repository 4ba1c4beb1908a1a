/*
 * Reads and sets the desktop-interaction flag of a Windows service through WMI. Each method builds
 * a management object path from fixed text around the service name. Before using the object, it
 * checks that the object exposes a particular property and throws NotSupportedException if it does
 * not. The setter then invokes a management method with the flag set to true, while the getter
 * reads the flag back as a bool.
 */
using System;
using System.Management;

namespace NORREFEN.SelraTor.Service
{
    public static class DesktopInteractivity
    {
        public static void SetDesktopInteractState(string serviceName)
        {
            ManagementObject service;
            ManagementBaseObject inputParameters;
            service = new ManagementObject(Module1.bt<string>(3345892472u) + serviceName + Module1.bq<string>(4022104458u));
            if (service.Properties[Module1.bt<string>(876472519u)] == null)
            {
                throw new NotSupportedException(Module1.bq<string>(3370089863u) + serviceName + Module1.bq<string>(323658977u));
            }
            // The method's input parameter block has to be fetched from the object before the flag
            // can be filled in and passed to InvokeMethod.
            inputParameters = service.GetMethodParameters(Module1.bq<string>(454061896u));
            inputParameters[Module1.br<string>(125818308u)] = true;
            service.InvokeMethod(Module1.bp<string>(1548782850u), inputParameters, null);
        }

        public static bool GetDesktopInteractState(string serviceName)
        {
            bool stringIsNullOrEmpty;
            stringIsNullOrEmpty = string.IsNullOrEmpty(serviceName);
            // Null and empty names are rejected here, outside the try block, so this
            // ArgumentNullException reaches the caller unwrapped.
            if (stringIsNullOrEmpty)
            {
                throw new ArgumentNullException(Module1.bt<string>(1617377906u), Module1.bs<string>(2057537450u));
            }

            try
            {
                ManagementObject service;
                service = new ManagementObject(Module1.bt<string>(3345892472u) + serviceName + Module1.br<string>(3481710502u));
                {
                    if (service.Properties[Module1.bt<string>(876472519u)] == null)
                    {
                        throw new NotSupportedException(Module1.bt<string>(3857375476u) + serviceName + Module1.bp<string>(3613367169u));
                    }
                    return (bool)service[Module1.br<string>(125818308u)];
                }
            }
            catch (Exception ex)
            {
                // Any failure inside the try block, including the NotSupportedException thrown
                // above, is rewrapped as a plain Exception carrying the service name, with the
                // original kept as the inner exception.
                throw new Exception(Module1.bp<string>(3563366887u) + serviceName + Module1.bq<string>(3472746392u), ex);
            }
        }
    }
}
