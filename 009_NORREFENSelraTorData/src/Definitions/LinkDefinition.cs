/*
 * Builds and checks a serializable definition of the connector links between two function blocks.
 * Create walks the visible variables that run between the two blocks in both directions and stores
 * each source/destination connector-catalogue pair through AddLink, which enforces direction
 * before storing. Links, Source and Destination read that stored list, and ValidateDefinitionExist
 * asks whether a given pair of live connectors matches one of the stored pairs.
 * LinkDefinitionBinder resolves type names when a definition is deserialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;



using NORREFEN.SelraTor.Data.Elements;





namespace NORREFEN.SelraTor.Data.Definitions
{




    [Serializable]
    public class LinkDefinition : Definition
    {

        public IEnumerable<RelationItem<SelraTorConnectorCatalogue>> Links
        {
            get
            {





                // A new list of RelationItem wrappers is built on every read, so callers cannot
                // add to or remove from mLinks through this property.
                var l = new List<RelationItem<SelraTorConnectorCatalogue>>();

                mLinks.ForEach(e =>
                    l.Add(new RelationItem<SelraTorConnectorCatalogue>(e.Item1, e.Item2))
                    );


                return l;

            }
        }


        public SelraTorFunctionBlockCatalogue Source
        {
            get
            {
                // Taken from the first stored pair only; with no links, First throws
                // InvalidOperationException.
                return mLinks.First().Item1.FunctionBlockCatalogue;
            }
        }

        public SelraTorFunctionBlockCatalogue Destination
        {
            get
            {
                return mLinks.First().Item2.FunctionBlockCatalogue; 
            }
        }



        /// <summary>
        /// Each tuple holds an output-side catalogue as Item1 and an input-side catalogue as Item2,
        /// in the order AddLink received them.
        /// </summary>
        private readonly List<Tuple<SelraTorConnectorCatalogue,
        SelraTorConnectorCatalogue>> mLinks = new List<Tuple<SelraTorConnectorCatalogue,
        SelraTorConnectorCatalogue>>();




        /// <summary>
        /// Private, so instances come only from Create.
        /// </summary>
        private LinkDefinition(string name, string description)
            : base(name, description)
        {

        }



        /// <summary>
        /// Accepts only output-to-input pairs: an input source throws first, then a destination
        /// that is not an input throws. For example, two output connectors pass the first test but
        /// set wrongDirections and fail the second.
        /// </summary>
        private void AddLink(SelraTorConnectorCatalogue source,
            SelraTorConnectorCatalogue destination)
        {

            var wrongDirections = false;
            
            if (source.IsInput)
            {
                throw new ArgumentException("Found source with direction error");
            }
            else
            {
                wrongDirections = !destination.IsInput;
            }

            
            
            if (wrongDirections)
            {
                throw new ArgumentException("Found destination with direction error");
            }
            
            // Both compatibility checks run before the pair is stored, so the pair is added only
            // if they return normally.
            SelraTorElements.CompatibilityOfDataType(
                source, destination);
            SelraTorElements.CompatibilityOfFbConfig(
                source, destination);



            mLinks.Add(new Tuple<SelraTorConnectorCatalogue,
                SelraTorConnectorCatalogue>(source, destination));

        }





        public bool ValidateDefinitionExist(SelraTorConnector source, SelraTorConnector destination)
        {
            bool verified = false;

            // An empty or null list means there is nothing to match, so the answer is false before
            // any connector is inspected.
            var definitionCount = mLinks == null || mLinks.Count == 0;


            

            if (true == definitionCount)
            {
                return false;
            }





            // If either connector or its catalogue is null, the loop is skipped and verified stays
            // false.
            if ((source != null && source.Catalogue != null) && destination != null && destination.Catalogue != null)
            {

                // Two inputs or two outputs can never form a stored link.
                if (source.IsInput == destination.IsInput)
                {
                    return false;
                }


                if (!SelraTorConnector.CompatibilityOfDataType(source, destination))
                {
                    return false;
                }


                for (var i = 0; i < mLinks?.Count; i++)
                {


                    var relSource = mLinks[i].Item1;

                    if (relSource == null)
                    {
                        continue;
                    }

                    var relDestination = mLinks[i].Item2;

                    if (relDestination == null)
                    {
                        continue;
                    }

                    // Stored and live catalogues are matched by their namespaced names, ignoring
                    // case, not by reference.
                    var definitionSource = string.Compare(relSource.ToStringWithNamespace(),
                        source.Catalogue.ToStringWithNamespace(), StringComparison.OrdinalIgnoreCase) == 0;

                    if (definitionSource == false)
                    {
                        continue;
                    }

                    var definitionDestination = string.Compare(relDestination.ToStringWithNamespace(),
                        destination.Catalogue.ToStringWithNamespace(), StringComparison.OrdinalIgnoreCase) == 0;

                    if (definitionDestination == false)
                    {
                        continue;
                    }


                    // Once both names match, the answer is settled by this pair: an incompatible
                    // data type returns false instead of trying later pairs.
                    var sourceDatatype = SelraTorConnectorCatalogue.CompatibilityOfDataType(
                        relSource, source.Catalogue);
                    if (sourceDatatype == false)
                    {
                        return false;
                    }

                    if (SelraTorConnectorCatalogue.CompatibilityOfDataType(relDestination, destination.Catalogue) == false)
                    {
                        return false;
                    }

                    verified = true;
                    // The first fully matching pair is enough.
                    break;

                }

            }



            return verified;
        }






        public static LinkDefinition Create(string name, string description, SelraTorFunctionBlock functionBlock1,
            SelraTorFunctionBlock functionBlock2)
        {

            // Linking a block to one with the same catalogue is rejected.
            var fbCheck = SelraTorFunctionBlock.IsSameCatalogue(functionBlock1,
                functionBlock2.Catalogue);

            if (fbCheck == true )
            {
                throw new ArgumentException("Cannot link like FunctionBlock");
            }


            var linkCheck = functionBlock1.IsConnectedTo(functionBlock2);

            if (linkCheck == false )
            {
                throw new ArgumentException("FunctionBlock already connected");
            }


         

            var link = new LinkDefinition(name, description);




            // First direction: visible variables leaving functionBlock1 that end at
            // functionBlock2.
            foreach (var output in functionBlock1.ConnectorOutputs)
            {
                foreach (var variable in output.Variables)
                {

                    // Hidden variables add no link.
                    if (variable.Hidden)
                    {
                        continue;
                    }

                    if (variable.Destination.FunctionBlock == functionBlock2)
                    {
                        link.AddLink(variable.Source.Catalogue, variable.Destination.Catalogue);
                    }
                }
            }





            // Second direction: variables leaving functionBlock2 that end at functionBlock1, so
            // one definition can hold pairs going both ways.
            foreach (var output in functionBlock2.ConnectorOutputs)
            {
                foreach (var variable in output.Variables)
                {
                    if (variable.Hidden)
                    {
                        continue;
                    }



                    if (variable.Destination.FunctionBlock == functionBlock1)
                    {
                        link.AddLink(variable.Source.Catalogue, variable.Destination.Catalogue);
                    }
                }
            }




            // If no visible variable joins the blocks, the definition comes back with no links,
            // and Source or Destination will then throw.
            return link;

        }




    }



    public class LinkDefinitionBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {


            // Joins the names into an assembly-qualified form; Type.GetType returns null when the
            // type cannot be found.
            return Type.GetType(typeName + ", " + assemblyName);


        }
    }



}
