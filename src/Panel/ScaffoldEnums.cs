/*
 * Infill pattern and outline shape choices for scaffolds, each numbered from zero.
 */
namespace Repetrel.Panel
{
    public enum SCAFFOLDINFILLTYPE
    {
        RECTLINER = 0,
        ALIGNED_RECTLINER = 1,
        WAVE = 2,
        GYROID = 3,
        HONEYCOMB = 4
    }

    public enum SCAFFOLDSHAPETYPE
    {
        RECT = 0,
        CIRCLE = 1,
        GCODE = 2
    }
}
