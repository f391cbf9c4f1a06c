using UnityEngine;

//이 어트리뷰트는 스크립트에 기술되는 것 을 막아준다.
[DoNotSerializePublic]

public class DummyPoint : MonoBehaviour {

}
