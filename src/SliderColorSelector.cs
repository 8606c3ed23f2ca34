/*
 * Moves a handle along a coloured bar from axis input and tints this RawImage with the bar
 * texture's pixel under the handle. Start takes the starting position as the minimum and derives
 * the maximum from the bar width and scale. Update moves the handle, clamps it to that range, and
 * samples the colour. GetPixel needs the bar texture to be a readable Texture2D.
 */
using UnityEngine;
using UnityEngine.UI;
public class SliderColorSelector : MonoBehaviour {
    public  Vector3 slideDirection;
    public float slideSpeed;
    public RectTransform selectionBar;
    public string input;
	RectTransform myTransform;
	Vector3 minPos,maxPos;
	// Use this for initialization
	public Texture2D sliderTexture;
	RawImage thisImage;
	void Start () {
      thisImage = GetComponent<RawImage>();
	  sliderTexture = (Texture2D)selectionBar.gameObject.GetComponent<RawImage>().texture;
	
	myTransform = GetComponent<RectTransform>();
	minPos = transform.localPosition;
	// Example: with a bar 200 wide, a handle 20 wide, direction (1,0,0) and a minimum at x 0, the
	// maximum is x 190 before it is scaled by the bar's localScale.
	maxPos = minPos + slideDirection * (selectionBar.rect.width - myTransform.rect.width /2);
	maxPos = new Vector3(maxPos.x * selectionBar.localScale.x, maxPos.y * selectionBar.localScale.y, maxPos.z * selectionBar.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	// Axis values of 0.2 or less are ignored. Each frame the handle moves slideSpeed times the
	// axis value, with no deltaTime scaling.
	if(Mathf.Abs(Input.GetAxis(input)) > 0.2f)
	{
	myTransform.localPosition += slideDirection * slideSpeed * Input.GetAxis(input);
	}
	if(myTransform.localPosition.x < minPos.x && slideDirection.x != 0)
	{
	   myTransform.localPosition = minPos;
	}else
	if(myTransform.localPosition.x > maxPos.x  && !(slideDirection.x == 0))
	{
	   myTransform.localPosition = maxPos;
	}
	else if(myTransform.localPosition.y < minPos.y  && !(slideDirection.y == 0))
	{
	   myTransform.localPosition = minPos;
	}else
	if(myTransform.localPosition.y > maxPos.y  && !(slideDirection.y == 0))
	{
	   myTransform.localPosition = maxPos;
	}
	
	
	if(slideDirection.x != 0)
	{
	  GetPixelColorAtPointX();
	}else{
		GetPixelColorAtPointY();
	}
	}
	void GetPixelColorAtPointX()
	{
	
	   float valueX = (myTransform.localPosition.x - minPos.x) / (maxPos.x- minPos.x);
	   
	   // Clamping to 0.01–0.99 keeps the pixel column inside the texture; for example, at width
	   // 256 a value of 0.99 reads column 253.
	   valueX = Mathf.Clamp(valueX, 0.01f, 0.99f);
	thisImage.color = sliderTexture.GetPixel((int)(valueX  * sliderTexture.width) , sliderTexture.height / 2);
	}
	void GetPixelColorAtPointY()
	{
	 float valueY = (myTransform.localPosition.y - minPos.y) / (maxPos.y- minPos.y);
	   valueY = Mathf.Clamp(valueY, 0.01f, 0.99f);
	thisImage.color = sliderTexture.GetPixel((int)(valueY * sliderTexture.width), sliderTexture.height / 2);
	 print(valueY);
	}
	public Color getCurrentColor()
	{
	 return thisImage.color;
	}
	
}
