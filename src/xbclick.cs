/*
 * Maps button names to treasure-search types 1, 2 and 3 on the XBManager held by UISystemManager,
 * or jumps to the VIP shop.
 */
using UnityEngine;

public class xbclick : MonoBehaviour {

		void OnClick (){
				switch(this.transform.name){
				case "find_1":
						UISystemManager.uiManager.xunbaoUI.xunbao_case(1);

						break;					
					case "find_12":
							UISystemManager.uiManager.xunbaoUI.xunbao_case(2);

							break;	
					case "find_50":
							UISystemManager.uiManager.xunbaoUI.xunbao_case(3);

							break;	
				case "click_htsy":
					UISystemManager.uiManager.jump_to_ui( jump_type.VipShop, jump_from.None);
					break;
						
				}
				
		}
}
