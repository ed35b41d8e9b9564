// Empty stand-ins for two XNA 4.0 namespaces that MonoGame lacks. The game's files name them only in `using`
// lines and use no type from them (no Guide, gamer or storage device).
namespace Microsoft.Xna.Framework.GamerServices
{
}

namespace Microsoft.Xna.Framework.Storage
{
}
