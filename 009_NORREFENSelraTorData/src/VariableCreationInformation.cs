/*
 * Carries what is needed to create a variable link: a source connector that must not be an input,
 * a destination connector that must be an input, a hidden flag and a variable to clone. The
 * constructor checks both connectors before storing anything, and the properties are read-only
 * afterwards.
 */
using System;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data;

public class VariableCreationInformation
{
    public SelraTorConnector Source { get; }

    public SelraTorConnector Destination { get; }

    public bool Hidden { get; }

    /// <summary>
    /// The constructor does not check this value, so it may be null.
    /// </summary>
    public SelraTorVariable Clone { get; }

    public VariableCreationInformation(SelraTorConnector source, SelraTorConnector destination, bool hidden, SelraTorVariable clone)
    {
        Source = source ?? throw new ArgumentNullException(Module1.bq<string>(3716645614u), Module1.br<string>(3163435558u));
        if (Source.IsInput)
        {
            throw new ArgumentException(Module1.br<string>(3061351104u));
        }
        Destination = destination ?? throw new ArgumentNullException(Module1.bs<string>(751523437u), Module1.bq<string>(620906955u));
        if (!Destination.IsInput)
        {
            throw new ArgumentException(Module1.bq<string>(2281060232u));
        }
        Hidden = hidden;
        Clone = clone;
    }
}
