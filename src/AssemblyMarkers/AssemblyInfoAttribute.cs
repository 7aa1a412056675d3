/*
 * An attribute whose constructor takes one string and keeps nothing.
 */
using System;

namespace AssemblyMarkers
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
