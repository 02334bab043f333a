/*
 * Treats a folder of SVG files as a layer stack, one layer per file, parsing only the file for the
 * layer on display. LoadFile lists the folder's .svg files, sorts them with ComparerN and builds
 * evenly spaced LayerInfo entries without reading any file. Add3DVectorsToGL later loads the
 * needed file through the inherited loader. The constructor sets SingleForceLayer so those parses
 * keep the folder's ZMax and stop at a file's second change of height.
 */
using HyrelSilcer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Utils;

namespace Repetrel
{
  public class SvgFolderActionObject : SvgActionObject
  {
    private List<string> filelist = new List<string>();
    private int SelectedLayerIndex = -1;
    public SLASliceParam slaSliceParams = (SLASliceParam) null;

    public SvgFolderActionObject()
    {
      this.actionType = ActionType.SVGFolder;
      this.COLOR = System.Drawing.Color.Yellow;
      this.SingleForceLayer = true;
    }

    /// <summary>
    /// Returns false for a path that is not a directory. With the step of 0.25 used when
    /// slaSliceParams is null, three files get heights 0, 0.25 and 0.5 and ZMax 0.75.
    /// </summary>
    public override bool LoadFile(string filename, bool IsReload = false)
    {
      if ((File.GetAttributes(filename) & FileAttributes.Directory) != FileAttributes.Directory)
        return false;
      string[] files = Directory.GetFiles(filename, "*.svg");
      string str = filename + "\\" + Path.GetFileName(filename) + ".svg";
      ComparerN comparer = new ComparerN();
      Array.Sort<string>(files, (IComparer<string>) comparer);
      this.filelist.Clear();
      this.filelist.AddRange((IEnumerable<string>) files);
      int layeID = 0;
      float val1 = 0.0f;
      float layer_Hegiht = this.slaSliceParams == null ? 0.25f : this.slaSliceParams.layer_Hegiht;
      this.ListLayerInfos.Clear();
      foreach (string filename1 in this.filelist)
      {
        LayerInfo listLayerInfo = new LayerInfo();
        listLayerInfo.LayerHeight = val1;
        listLayerInfo.LayerStep = layer_Hegiht;
        listLayerInfo.Index = layeID;
        listLayerInfo.LayerID = layeID;
        this.ListLayerInfos.Add(listLayerInfo);
        ++layeID;
        val1 += layer_Hegiht;
      }
      this.ZMax = val1;
      this.ZMin = 0.0f;
      // Reset to -1 so the next draw parses a file.
      this.SelectedLayerIndex = -1;
      return true;
    }

    public override void Add3DVectorsToGL()
    {
      // Parses a file only when the displayed layer number differs from the cached one. A last
      // layer past the top file shows the top file. The folder keeps its layers, one a file,
      // through the file's parse.
      int index = Math.Min(this.displayinfo.LastLayerNumber, this.filelist.Count - 1);
      // After LoadFile on an empty folder, index is -1 and matches the reset value, so no file is
      // parsed.
      if (this.SelectedLayerIndex != index)
      {
        this.SelectedLayerIndex = index;
        List<LayerInfo> layers = new List<LayerInfo>(this.ListLayerInfos);
        base.LoadFile(this.filelist[this.SelectedLayerIndex], false);
        this.ListLayerInfos = layers;
      }
      base.Add3DVectorsToGL();
    }
  }
}
