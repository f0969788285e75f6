// Stand-in for the engine's API: physics, rendering, light, camera, sound and particle
// components. Nothing is simulated or drawn; they hold what the scripts set. It is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool freezeRotation;

        /// <summary>Changes velocity by force x 0.02: a 1 kg body, one 0.02 s step.</summary>
        public void AddForce(float x, float y, float z)
        {
            // Velocity changes at once and no mass is read, unlike Unity, which applies the force
            // in its next physics step.
            velocity += new Vector3(x, y, z) * 0.02f;
        }
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody
        {
            // Only this object's Rigidbody is found, unlike Unity, which also returns one on a
            // parent that the collider belongs to.
            get { return GetComponent<Rigidbody>(); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 moveDirection;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();

        /// <summary>
        /// The getter gives the shared material itself, unlike Unity, which makes and keeps a copy
        /// for this renderer.
        /// </summary>
        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get(propertyName) as Texture; }
        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName) is Color c ? c : Color.black; }

        object Get(string propertyName)
        {
            object value;
            return properties.TryGetValue(propertyName, out value) ? value : null;
        }

        internal override Object Copy()
        {
            Material copy = (Material)base.Copy();
            copy.properties = new Dictionary<string, object>(properties);
            return copy;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        /// <summary>HOST: what LoadImage was given.</summary>
        public byte[] bytes;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>A real PNG of the texture's pixels, all blank.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream header = new MemoryStream();
            header.Write(BigEndian(width), 0, 4);
            header.Write(BigEndian(height), 0, 4);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", header.ToArray());
            MemoryStream data = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Keeps the bytes and reads width and height from a PNG or JPEG header.</summary>
        public bool LoadImage(byte[] data)
        {
            bytes = data;
            if (data.Length >= 24 && data[0] == 137 && data[1] == 'P')
            {
                width = ReadBigEndian(data, 16, 4);
                height = ReadBigEndian(data, 20, 4);
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + ReadBigEndian(data, i + 2, 2))
            {
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3)
                {
                    height = ReadBigEndian(data, i + 5, 2);
                    width = ReadBigEndian(data, i + 7, 2);
                    return true;
                }
            }
            return false;
        }

        static int ReadBigEndian(byte[] data, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = value << 8 | data[at + i];
            }
            return value;
        }

        static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        static void Chunk(Stream png, string type, byte[] body)
        {
            byte[] typed = new byte[4 + body.Length];
            for (int i = 0; i < 4; i++)
            {
                typed[i] = (byte)type[i];
            }
            body.CopyTo(typed, 4);
            png.Write(BigEndian(body.Length), 0, 4);
            png.Write(typed, 0, typed.Length);
            png.Write(BigEndian((int)Crc(typed)), 0, 4);
        }

        static uint Crc(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    public enum TextureFormat
    {
        ARGB32,
    }

    public class Cubemap : Texture
    {
        /// <summary>HOST: the face masks rendered into it.</summary>
        public List<int> renders = new List<int>();

        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            width = size;
            height = size;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled live camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return (Camera)Object.live.Find(o => o is Camera c && c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        public bool RenderToCubemap(Cubemap cubemap, int faceMask)
        {
            // Nothing is rendered; the mask is only recorded and true returned, unlike Unity,
            // which renders the faces the mask picks.
            cubemap.renders.Add(faceMask);
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>HOST: the clips played.</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}
