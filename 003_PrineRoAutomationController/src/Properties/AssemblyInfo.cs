using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("PrineRo.Tests")]
