/*
 * Builds a quad mesh sized and UV-mapped to the sprite's region of its texture. One Mesh instance
 * is reused, so each Get overwrites the previous result. uv0 and uv1 choose a sub-rectangle of the
 * sprite in 0 to 1 terms, and size scales the quad.
 */
using UnityEngine;

public class SpriteMesh
{
    private Mesh mesh;

    public SpriteMesh()
    {
        mesh = new Mesh();
    }

    public Mesh Get(SpriteRenderer spriteRenderer, Vector2 size, Vector2 uv0, Vector2 uv1)
    {
        Rect normalizedCoordinates = new Rect();
        Vector2 textureScale = Vector2.one;

        if (spriteRenderer == null ||
            spriteRenderer.sprite == null ||
            spriteRenderer.sprite.texture == null)
        {
            return null;
        }

        Rect textureRect = spriteRenderer.sprite.textureRect;

        // Gives the sprite's rectangle in 0 to 1 texture space. For example, a 64x64 sprite at
        // (128,0) in a 256x256 texture gives x 0.5 and width 0.25.
        normalizedCoordinates.x = (textureRect.x / spriteRenderer.sprite.texture.width);
        normalizedCoordinates.y = (textureRect.y / spriteRenderer.sprite.texture.height);
        normalizedCoordinates.width = (textureRect.width / spriteRenderer.sprite.texture.width);
        normalizedCoordinates.height = (textureRect.height / spriteRenderer.sprite.texture.height);

        textureScale.x = spriteRenderer.sprite.texture.width / textureRect.width;
        textureScale.y = spriteRenderer.sprite.texture.height / textureRect.height;

        // Dividing by the texture-to-sprite ratio, then multiplying by texture size over twice the
        // pixels per unit, gives half the sprite's world extent times size. In the example above,
        // with 100 pixels per unit and size 1: 1/4 × 256/200 = 0.32.
        size.x /= textureScale.x;
        size.y /= textureScale.y;

        size.x *= (spriteRenderer.sprite.texture.width / (spriteRenderer.sprite.pixelsPerUnit * 2));
        size.y *= (spriteRenderer.sprite.texture.height / (spriteRenderer.sprite.pixelsPerUnit * 2));

        // Vertices run from -size to +size, so the quad is centred on the origin and size acts as
        // half-extents.
        mesh.vertices = new Vector3[]{

            new Vector3(-size.x, -size.y, 0), // 0
            new Vector3(size.x, -size.y, 0), // 1
            new Vector3(size.x,  size.y, 0), // 2
            new Vector3(-size.x,  size.y, 0), // 3
        };

        // Two triangles cover the quad, using vertex order 0-1-2 and 2-3-0.
        mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };

        Vector2[] uv = new Vector2[] { 
            new Vector2(0, 0), // 0
            new Vector2(1, 0), // 1
            new Vector2(1, 1), // 2
            new Vector2(0, 1), // 3
        };


        // Each corner maps uv0 or uv1 into the sprite's rectangle: corner 0 uses uv0, corner 2
        // uses uv1, and corners 1 and 3 mix them. For example, uv0 (0,0) and uv1 (1,1) cover the
        // whole sprite.
        uv[0].x = normalizedCoordinates.x + normalizedCoordinates.width * uv0.x;
        uv[0].y = normalizedCoordinates.y + normalizedCoordinates.height * uv0.y;

        uv[1].x = normalizedCoordinates.x + normalizedCoordinates.width * uv1.x;
        uv[1].y = normalizedCoordinates.y + normalizedCoordinates.height * uv0.y;

        uv[2].x = normalizedCoordinates.x + normalizedCoordinates.width * uv1.x;
        uv[2].y = normalizedCoordinates.y + normalizedCoordinates.height * uv1.y;

        uv[3].x = normalizedCoordinates.x + normalizedCoordinates.width * uv0.x;
        uv[3].y = normalizedCoordinates.y + normalizedCoordinates.height * uv1.y;

        mesh.uv = uv;

        return mesh;
    }
}
