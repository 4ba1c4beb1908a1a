using System.Runtime.CompilerServices;

// The suite's tests fill a node's received get-configs parts as the communicator does.
[assembly: InternalsVisibleTo("NORREFEN.Tests")]
