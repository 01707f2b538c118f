// Stand-in for the FixMath.NET library: the game imports its namespace and uses none of it.
namespace FixMath.NET
{
}
