/*
 * Word-wraps text at 25 characters and puts the result on the TextMesh when setPos is called.
 */
using UnityEngine;

public class setTextMeshSas : MonoBehaviour {
	public TextMesh textMesh;
	public string text;
	bool setPosit;
	float rowLimit = 3.9f;
	// Use this for initialization
	void Start () {
		setPosit = false;
		print (textMesh.GetComponent<Renderer> ().bounds.extents.x);
	}
	public void setPos() {
		textMesh.text =ResolveTextSize(text,25);
	}
	private string ResolveTextSize(string input, int lineLength){
		string[] sentence = input.Split(' ');
		string retVal = string.Empty;
		string line = string.Empty;
		foreach (string word in sentence)
		{
			string nextItem = line + " " + word;
			if (nextItem.Length > lineLength){
				retVal = retVal + line + "\n";
				line = word;
			}
			else{
				line = nextItem;
			}
		}

		retVal += line;
		// retVal begins with the space that joined the first word to an empty line, or a newline
		// if that word alone was too long, and this drops it: "ab cd" builds " ab cd" and returns
		// "ab cd".
		return retVal.Substring(1, retVal.Length - 1);
	}
}
