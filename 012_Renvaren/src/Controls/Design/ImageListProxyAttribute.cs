/*
 * Marker attribute with no members that can be applied only to classes.
 */
using System;

namespace Renvaren.Controls.Design
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ImageListProxyAttribute : Attribute
    {
    }
}
