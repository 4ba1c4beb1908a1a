using System.Runtime.CompilerServices;

// The suite's tests reach the runtime helpers (pooling of a function block's inputs) that only
// the SelraTor runtime calls.
[assembly: InternalsVisibleTo("NORREFEN.Tests")]
