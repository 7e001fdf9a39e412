/*
 * Adds nothing to PlatformSdkBase; all of its behaviour is inherited.
 */
using UnityEngine;

public class Unity2IosSDK : PlatformSdkBase{

}
