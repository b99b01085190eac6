// Stand-in for the Facebook SDK's namespace Facebook.Unity: CardsGame only names it. A namespace
// is seen from another assembly only through a type in it, hence the one internal class.
namespace Facebook.Unity
{
    class Namespace { }
}
