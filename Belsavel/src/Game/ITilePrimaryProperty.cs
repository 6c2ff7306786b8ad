/*
 * A primary tile property: an ITileProperty with a primary type and the particles used on removal.
 */
using System.Collections.Generic;
using Belsavel.ParticleSystem;

namespace Belsavel.Game
{
    public interface ITilePrimaryProperty : ITileProperty
    {
        TilePrimaryPropertyType PropertyType();
        List<ParticleDescriptor> RemovalParticles { get; }
    }
}
