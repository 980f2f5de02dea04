// GameEnum与JsonType是命名空间,部分脚本以GameEnum.X/JsonType.X的形式引用
global using GameEnum = Global.GameEnum;
global using JsonType = Global.JsonType;
