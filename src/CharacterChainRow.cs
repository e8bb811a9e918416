/*
 * Lets a scroll view's motion push a character image's Rigidbody2D, and sets that body's gravity
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterChainRow : MonoBehaviour
{
    public Image characterImage;
    Rigidbody2D  characterRigid;

    public ScrollRectPlus scrollView;
    
    void Start()
    {
        if( characterImage && !characterRigid ){
            characterRigid = characterImage.gameObject.GetComponent<Rigidbody2D>();
        }
    }

    public void SetImageGravityScale(float scale)
    {
        // The body is looked up here as well, since this can be called before Start has run.
        if( characterImage && !characterRigid ){
            characterRigid = characterImage.gameObject.GetComponent<Rigidbody2D>();
        }

        if( characterRigid ){
            characterRigid.gravityScale = scale;
        }
    }

    void Update ()
    {
        if( scrollView.gameObject.activeSelf ) 
        {
            if( characterRigid ) 
            {
                // Force is applied only when the absolute velocity.x exceeds 20; a velocity of
                // (300, 0) adds a force of (1.5, 0).
                if( Mathf.Abs(scrollView.velocity.x) * 0.005f > 0.1f ) 
                {
                    characterRigid.AddForce( scrollView.velocity * 0.005f );
                }
            }
        }
    }
}
