using System.Runtime.CompilerServices;

// The suite's tests point the settings at this machine and open the internal forms.
[assembly: InternalsVisibleTo("NORREFEN.Tests")]
