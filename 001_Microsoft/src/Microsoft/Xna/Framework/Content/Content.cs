/*
 * Declares an empty internal Content class in the content namespace.
 */
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Content
{
    class Content
    {
    }
}
