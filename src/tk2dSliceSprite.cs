/*
 * Pushes the serialized Dimensions to the tk2dSlicedSprite's dimensions whenever they change,
 * checking each Update, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSliceSprite : MonoBehaviour
{
    public Vector2 Dimensions;
    public tk2dSlicedSprite sprite;
    private Vector2 prevDimensions;

    void Awake()
    {
        sprite = GetComponent<tk2dSlicedSprite>();
        if (sprite == null)
        {
            sprite = GetComponent<tk2dSlicedSprite>();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // prevDimensions starts at (0, 0), so a Dimensions of (0, 0) is never pushed until it
        // changes.
        if (prevDimensions != this.Dimensions)
        {
            sprite.dimensions = this.Dimensions;
            prevDimensions = Dimensions;
        }
    }

    public void SetDimensions(float x, float y)
    {
        Dimensions.x = x;
        Dimensions.y = y;
        sprite.dimensions = this.Dimensions;
        // Recording the value here stops Update from pushing it again.
        prevDimensions = Dimensions;
    }
}
