/*
 * Builds and parses four-part connection strings that join a communication group, a function block
 * catalogue name, a function block name and a connector name with '.'. Each string getter first
 * calls ValidateFormat, so a malformed string raises FormatException before any segment is read.
 * The overloads that take SelraTor objects read names straight from the object graph without
 * building or parsing a string.
 */
namespace NORREFEN.SelraTor.Data
{
    using System;
    using NORREFEN.SelraTor.Data.Elements;

    public static class ConnectionString
    {
        public static char Separator => '.';
        public static int Entries => 4;

        /// <summary>
        /// Passes the connector's own Catalogue.Name as the fourth segment, and the function
        /// block's catalogue name as the second.
        /// </summary>
        public static string GetConnectionString(SelraTorConnector connector) => GetConnectionString(connector.Elements.CommunicationGroup, connector.FunctionBlock.Catalogue.Name, connector.FunctionBlock.Name, connector.Catalogue.Name);
        public static string GetConnectionString(string communicationGroup, string catalogue, string functionBlock, string connector)
        {
            var missingIdentifiers = false;
            var connectionString = "";

            // All four parts must be non-blank, otherwise an ArgumentException is thrown.
            if (!String.IsNullOrWhiteSpace(communicationGroup) && !String.IsNullOrWhiteSpace(catalogue) && !String.IsNullOrWhiteSpace(functionBlock))
            {
                missingIdentifiers = String.IsNullOrWhiteSpace(connector);
            }
            else
            {
                missingIdentifiers = true;
            }
            if (missingIdentifiers) throw new ArgumentException("A minimum of 2 arguments are required.");

            // Each part is trimmed before joining, so (" g ", "c", "f", "x") yields "g.c.f.x".
            connectionString = $"{communicationGroup.Trim()}{Separator}" +
                $"{catalogue.Trim()}{Separator}" +
                $"{functionBlock.Trim()}{Separator}" +
                $"{connector.Trim()}";

            return connectionString;
        }
        public static string GetCommunicationGroup(string connectionString)
        {
            ValidateFormat(connectionString);
            // Segments are read by position: 0 is the group, 1 the catalogue, 2 the function block
            // and 3 the connector.
            return connectionString.Split(Separator)[0].Trim();
        }
        public static string GetFunctionBlockCatalogueName(string connectionString)
        {
            ValidateFormat(connectionString);
            return connectionString.Split(Separator)[1].Trim();
        }
        public static string GetFunctionBlockCatalogueName(SelraTorConnector connector) => GetFunctionBlockCatalogueName(connector.FunctionBlock);
        public static string GetFunctionBlockCatalogueName(SelraTorFunctionBlock functionBlock) => functionBlock.Catalogue.Name;
        public static SelraTorFunctionBlockCatalogue GetFunctionBlockCatalogue(SelraTorFunctionBlock functionBlock) => functionBlock.Catalogue;
        /// <summary>
        /// This is the only extension method here and can be called as
        /// connector.GetFunctionBlockCatalogue().
        /// </summary>
        public static SelraTorFunctionBlockCatalogue GetFunctionBlockCatalogue(this SelraTorConnector connector) => GetFunctionBlockCatalogue(connector.FunctionBlock);
        public static string GetFunctionBlockName(string connectionString)
        {
            ValidateFormat(connectionString);
            return connectionString.Split(Separator)[2].Trim();
        }
        public static string GetFunctionBlockName(SelraTorConnector connector) => GetFunctionBlockName(connector.FunctionBlock);
        public static string GetFunctionBlockName(SelraTorFunctionBlock functionBlock) => functionBlock.Name;
        public static SelraTorFunctionBlock GetFunctionBlock(SelraTorConnector connector) => connector.FunctionBlock;
        public static string GetConnectorName(string connectionString)
        {
            ValidateFormat(connectionString);
            return connectionString.Split(Separator)[3].Trim();
        }

        public static void ValidateFormat(string connectionString)
        {
            if (!TryValidateFormat(connectionString)) throw new FormatException("The connection string is incorrectly formatted.");
        }
        /// <summary>
        /// Counts segments after dropping empty ones: "g.c.f.x" gives 4 and passes, while "g.c.f"
        /// gives 3 and fails. Null or whitespace input fails before the split.
        /// </summary>
        public static bool TryValidateFormat(string connectionString)
        {
            return!String.IsNullOrWhiteSpace(connectionString) && connectionString.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries).Length == Entries;
        }
    }
}
