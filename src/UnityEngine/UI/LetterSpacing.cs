/*
 * Spreads the characters of a Text apart: ModifyMesh takes the glyph triangle stream,
 * ModifyVertices shifts each character's six vertices right in proportion to its index in its
 * line, and the shifted stream replaces the mesh. Setting spacing marks the graphic's vertices
 * dirty, so the mesh is rebuilt with the new offset.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/Letter Spacing", 14)]
    public class LetterSpacing : BaseMeshEffect
    {
        [SerializeField]
        private float m_spacing;

        protected LetterSpacing()
        { }

        public float spacing
        {
            get {return m_spacing; }
            set
            {
                // Returning on an unchanged value avoids a needless mesh rebuild.
                if (m_spacing == value)
                    return;

                m_spacing = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive())
                return;

            Text text = GetComponent<Text>();

            if (text == null)
            {
                Debug.LogWarning("LetterSpacing: Missing Text component");
                return;
            }

            string[] lines = text.text.Split('\n');
            

            Vector3 tempPos;

            // magic numbers yay
            float letterOffset = (this.spacing * text.fontSize) / 100f;
            // Each line is shifted back by this fraction of its added width, so centred and
            // right-aligned text keeps its anchor: 0 left, 0.5 centre, 1 right.
            float alignmentFactor = 0f;
            int glyphIdx = 0;

            switch (text.alignment)
            {
                case TextAnchor.UpperLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.LowerLeft:
                    alignmentFactor = 0f;
                    break;
                case TextAnchor.UpperCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.LowerCenter:
                    alignmentFactor = 0.5f;
                    break;
                case TextAnchor.UpperRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.LowerRight:
                    alignmentFactor = 1f;
                    break;
            }

            for (int l = 0; l < lines.Length; l++)
            {
                string line = lines[l];

                // Spacing 10 at fontSize 20 gives letterOffset 2; a centred 5-character line gets
                // lineOffset 4, so its characters move by -4, -2, 0, 2 and 4.
                float lineOffset = (line.Length - 1) * letterOffset * alignmentFactor;

                for (int i = 0; i < line.Length; i++)
                {

                    // Each glyph is read as six consecutive vertices, two triangles, in the
                    // stream.
                    int index0 = glyphIdx * 6;
                    int index1 = glyphIdx * 6 + 1;
                    int index2 = glyphIdx * 6 + 2;
                    int index3 = glyphIdx * 6 + 3;
                    int index4 = glyphIdx * 6 + 4;
                    int index5 = glyphIdx * 6 + 5;

                    // Stops as soon as the current glyph's fourth vertex lies past the end of the
                    // stream; later glyphs keep their positions.
                    if (index3 > verts.Count - 1)
                        return;

                    UIVertex vert0 = verts[index0];
                    UIVertex vert1 = verts[index1];
                    UIVertex vert2 = verts[index2];
                    UIVertex vert3 = verts[index3];
                    UIVertex vert4 = verts[index4];
                    UIVertex vert5 = verts[index5];

                    tempPos = Vector3.right * (letterOffset * i - lineOffset);
                    vert0.position += tempPos;
                    vert1.position += tempPos;
                    vert2.position += tempPos;
                    vert3.position += tempPos;
                    vert4.position += tempPos;
                    vert5.position += tempPos;

                    verts[index0] = vert0;
                    verts[index1] = vert1;
                    verts[index2] = vert2;
                    verts[index3] = vert3;
                    verts[index4] = vert4;
                    verts[index5] = vert5;

                    glyphIdx++;
                }

                // Steps past the '\n' that ended the line, counting it as one six-vertex glyph in
                // the stream.
                glyphIdx++;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            var verts = new List<UIVertex>();

            vh.GetUIVertexStream(verts);

            ModifyVertices(verts);

            // Clearing before re-adding makes the shifted stream replace the original instead of
            // doubling it.
            vh.Clear();

            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
