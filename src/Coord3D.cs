/*
 * Holds a serializable 3D point as three public floats that start at zero.
 */
using System;

namespace Repetrel
{
  [Serializable]
  public class Coord3D
  {
    public float x = 0.0f;
    public float y = 0.0f;
    public float z = 0.0f;

    public Coord3D()
    {
    }

    public Coord3D(float _x, float _y, float _z)
    {
      this.x = _x;
      this.y = _y;
      this.z = _z;
    }
  }
}
