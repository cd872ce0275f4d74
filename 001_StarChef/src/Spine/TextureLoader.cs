/*
 * Contract for loading an atlas page's texture from a path and unloading a texture object.
 */
using System;

namespace Spine {
    public interface TextureLoader {
        void Load (AtlasPage page, String path);
        void Unload (Object texture);
    }
} 
