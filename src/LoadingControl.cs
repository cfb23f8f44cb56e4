/*
 * Loading overlay using only inherited animated-object behavior; declares no members.
 */
using UnityEngine;

public class LoadingControl : DCAnimSimpleObject {

}
