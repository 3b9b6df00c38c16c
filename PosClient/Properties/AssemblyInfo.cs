using System.Reflection;
using System.Runtime.InteropServices;

// 有关程序集的常规信息通过下列特性集控制。
// 更改这些特性值可修改与程序集关联的信息。
[assembly: AssemblyTitle("POS 客户端")]
[assembly: AssemblyDescription("服装店铺销售终端：销售、预售、会员、库存、考勤及与总部的数据同步。")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Melrorel")]
[assembly: AssemblyProduct("Melrorel POS")]
[assembly: AssemblyCopyright("Copyright © Melrorel")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// 将 ComVisible 设置为 false 使此程序集中的类型对 COM 组件不可见。
[assembly: ComVisible(false)]

// 程序集的版本信息由下面四个值组成：主版本、次版本、内部版本号、修订号
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
