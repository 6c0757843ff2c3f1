/*
 * Exports a Unity terrain's heightmap to a Wavefront OBJ file when the component starts. Start
 * samples the heightmap at a power-of-two step set by saveResolution and builds aligned vertex and
 * UV arrays in row-major order. It then fills an index array with either two triangles or one quad
 * per grid cell, according to saveFormat. The three arrays are written in order as v, vt and f
 * records, with faces referring to vertices by 1-based index. Any exception during writing is
 * logged and the file closed, which may leave a partial file.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityScript.Lang;

[System.Serializable]
public class TerrainObjExporter : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before Start runs, since Start reads terrainData without a check.
    /// </summary>
    public Terrain terrain;
    /// <summary>
    /// Output path for StreamWriter; a relative name resolves against the process working
    /// directory.
    /// </summary>
    public String objName = "terrainObject.obj";
    public SaveFormat saveFormat = SaveFormat.Triangles;
    public SaveResolution saveResolution = SaveResolution.Full;

    public void Start()
    {
        var width = terrain.terrainData.heightmapWidth;
        var height = terrain.terrainData.heightmapHeight;
        var size = terrain.terrainData.size;
        // Step between kept heightmap samples: an enum value n gives 2^n, so 0 keeps every sample
        // and 2 keeps every fourth.
        var skipMul = Mathf.Pow(2f, (float) UnityBuiltins.parseInt((int) saveResolution));

        // Turns terrain size into spacing per kept sample on x and z; y stays the full terrain
        // height because GetHeights returns heights normalized to 0..1. Example: heightmap width
        // 513, size.x 1000 and step 2 give 1000/512*2 = 3.90625 units.
        size = checked(new Vector3(size.x/(width - 1)*skipMul, size.y, size.z/(height - 1)*skipMul));
        // UV step per original sample, so the UV of sample x*step reaches exactly 1 on the last
        // column.
        var uvScale = checked(new Vector2(1f/(width - 1), 1f/(height - 1)));
        var heights = terrain.terrainData.GetHeights(0, 0, width, height);
        // Number of kept samples per row; the division is done in float and the cast truncates, so
        // 513 with step 2 gives 257 and with step 4 gives 129.
        width = checked((int) ((width - 1)/skipMul + 1));
        height = checked((int) ((height - 1)/skipMul + 1));
        var vertexArr = new Vector3[checked(width*height)];
        var uvArr = new Vector2[checked(width*height)];
        int[] triangleArr;


        // Six indices per cell for two triangles, four for one quad; a grid only one sample wide
        // or tall gives an empty array.
        if (saveFormat == SaveFormat.Triangles)
            triangleArr = new int[checked((width - 1)*(height - 1)*6)];
        else
            triangleArr = new int[checked((width - 1)*(height - 1)*4)];


        var y = 0;
        int x;
        while (y < height)
        {
            x = 0;
            while (x < width)
            {
                // Vertex (x, h, y) scaled by the spacing, with the height taken from the original
                // heightmap at the stepped position; index y*width+x stores rows one after
                // another.
                vertexArr[checked(y*width + x)] = Vector3.Scale(size, new Vector3(x, heights[checked((int) (x*skipMul)), checked((int) (y*skipMul))], y));
                uvArr[checked(y*width + x)] = Vector2.Scale(new Vector2(x*skipMul, y*skipMul), uvScale);
                x = checked(x + 1);
            }
            y = checked(y + 1);
        }
        var index = 0;
        if (saveFormat == SaveFormat.Triangles)
        {
            y = 0;
            while (y < checked(height - 1))
            {
                x = 0;
                while (x < checked(width - 1))
                {
                    // Splits each cell into triangles (y,x),(y+1,x),(y,x+1) and
                    // (y+1,x),(y+1,x+1),(y,x+1), which share the diagonal from (y+1,x) to (y,x+1).
                    // With width 3, cell (0,0) yields 0,3,1 and 3,4,1.
                    triangleArr[checked(index++)] = checked(y*width + x);
                    triangleArr[checked(index++)] = checked((y + 1)*width + x);
                    triangleArr[checked(index++)] = checked(y*width + x + 1);
                    triangleArr[checked(index++)] = checked((y + 1)*width + x);
                    triangleArr[checked(index++)] = checked((y + 1)*width + x + 1);
                    triangleArr[checked(index++)] = checked(y*width + x + 1);
                    x = checked(x + 1);
                }
                y = checked(y + 1);
            }
        }
        else
        {
            y = 0;
            while (y < checked(height - 1))
            {
                x = 0;
                while (x < checked(width - 1))
                {
                    // Lists the cell's four corners once around: (y,x), (y+1,x), (y+1,x+1),
                    // (y,x+1).
                    triangleArr[checked(index++)] = checked(y*width + x);
                    triangleArr[checked(index++)] = checked((y + 1)*width + x);
                    triangleArr[checked(index++)] = checked((y + 1)*width + x + 1);
                    triangleArr[checked(index++)] = checked(y*width + x + 1);
                    x = checked(x + 1);
                }
                y = checked(y + 1);
            }
        }
        var sw = default(StreamWriter);
        try
        {
            sw = new StreamWriter(objName);
            sw.WriteLine("# Unity terrain OBJ File");
            index = 0;
            StringBuilder sb;
            while (index < vertexArr.Length)
            {
                sb = new StringBuilder("v ", 20);
                // Invariant culture keeps '.' as the decimal separator, so the numbers are written
                // the same whatever the machine's locale.
                sb.Append(vertexArr[index].x.ToString(CultureInfo.InvariantCulture.NumberFormat))
                    .Append(" ")
                    .Append(vertexArr[index].y.ToString(CultureInfo.InvariantCulture.NumberFormat))
                    .Append(" ")
                    .Append(vertexArr[index].z.ToString(CultureInfo.InvariantCulture.NumberFormat));
                sw.WriteLine(sb);
                index = checked(index + 1);
            }
            index = 0;
            while (index < uvArr.Length)
            {
                sb = new StringBuilder("vt ", 22);
                sb.Append(uvArr[index].x.ToString(CultureInfo.InvariantCulture.NumberFormat))
                    .Append(" ")
                    .Append(uvArr[index].y.ToString(CultureInfo.InvariantCulture.NumberFormat));
                sw.WriteLine(sb);
                index = checked(index + 1);
            }
            if (saveFormat == SaveFormat.Triangles)
            {
                index = 0;
                while (index < triangleArr.Length)
                {
                    sb = new StringBuilder("f ", 43);
                    checked
                    {
                        // OBJ indices start at 1, hence the +1; the vertex and UV arrays share
                        // indexing, so each corner is written as the same number twice in v/vt
                        // form.
                        sb.Append(triangleArr[index] + 1).Append("/").Append(triangleArr[index] + 1)
                            .Append(" ")
                            .Append(triangleArr[index + 1] + 1).Append("/").Append(triangleArr[index + 1] + 1)
                            .Append(" ")
                            .Append(triangleArr[index + 2] + 1).Append("/").Append(triangleArr[index + 2] + 1);
                    }
                    sw.WriteLine(sb);
                    // Steps one triangle at a time; the array length is a multiple of 3, so
                    // index+2 stays in range.
                    index = checked(index + 3);
                }
            }
            else
            {
                index = 0;
                while (index < triangleArr.Length)
                {
                    sb = new StringBuilder("f ", 57);
                    checked
                    {
                        sb.Append(triangleArr[index] + 1).Append("/").Append(triangleArr[index] + 1)
                            .Append(" ")
                            .Append(triangleArr[index + 1] + 1).Append("/").Append(triangleArr[index + 1] + 1)
                            .Append(" ")
                            .Append(triangleArr[index + 2] + 1).Append("/").Append(triangleArr[index + 2] + 1)
                            .Append(" ")
                            .Append(triangleArr[index + 3] + 1).Append("/").Append(triangleArr[index + 3] + 1);
                    }
                    sw.WriteLine(sb);
                    // Steps one quad at a time; the array length is a multiple of 4, so index+3
                    // stays in range.
                    index = checked(index + 4);
                }
            }
            sw.Close();
        }
        catch (Exception e)
        {
            // sw is null if the constructor itself failed, for example on an invalid path;
            // otherwise the partly written file is closed before the message is logged.
            if (sw != null)
                sw.Close();
            UnityEngine.Debug.Log("Error saving file: " + e.Message);
        }
    }

    public void Main()
    {
    }
}
