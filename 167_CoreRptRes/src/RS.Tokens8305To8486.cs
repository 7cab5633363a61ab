using System;
using Core.Sys;

namespace Core.Rpt.Res
{
    /// <summary>
    /// 获取资源表资源文本
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// 清零
        /// </summary>
        [NotNull]
        public static String RES_TOK_8305 { get { return RC.GetStr("RES_TOK_8305"); } }

        /// <summary>
        /// 删除
        /// </summary>
        [NotNull]
        public static String RES_TOK_8306 { get { return RC.GetStr("RES_TOK_8306"); } }

        /// <summary>
        /// 系统表计算公式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8307 { get { return RC.GetStr("RES_TOK_8307"); } }

        /// <summary>
        /// 删除
        /// </summary>
        [NotNull]
        public static String RES_TOK_8308 { get { return RC.GetStr("RES_TOK_8308"); } }

        /// <summary>
        /// 表ID不能为空
        /// </summary>
        [NotNull]
        public static String RES_TOK_8309 { get { return RC.GetStr("RES_TOK_8309"); } }

        /// <summary>
        /// 删除
        /// </summary>
        [NotNull]
        public static String RES_TOK_831 { get { return RC.GetStr("RES_TOK_831"); } }

        /// <summary>
        /// 原因描述不能为空
        /// </summary>
        [NotNull]
        public static String RES_TOK_8310 { get { return RC.GetStr("RES_TOK_8310"); } }

        /// <summary>
        /// 报告名称不能为空
        /// </summary>
        [NotNull]
        public static String RES_TOK_8311 { get { return RC.GetStr("RES_TOK_8311"); } }

        /// <summary>
        /// 插入数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8312 { get { return RC.GetStr("RES_TOK_8312"); } }

        /// <summary>
        /// 更新数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8313 { get { return RC.GetStr("RES_TOK_8313"); } }

        /// <summary>
        /// 源代码
        /// </summary>
        [NotNull]
        public static String RES_TOK_8314 { get { return RC.GetStr("RES_TOK_8314"); } }

        /// <summary>
        /// 以此公式发送数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8315 { get { return RC.GetStr("RES_TOK_8315"); } }

        /// <summary>
        /// 以此公式采集数据,公式格式为："单元格扫描范围 单元格扫描模式 取值扫描范围 取值扫描模式,其中值范围为显示时间TIME,实际发生时间OBJ_TIME;数值模式： C按列扫描 R按行扫描
        /// </summary>
        [NotNull]
        public static String RES_TOK_8316 { get { return RC.GetStr("RES_TOK_8316"); } }

        /// <summary>
        /// 表公式编辑
        /// </summary>
        [NotNull]
        public static String RES_TOK_8317 { get { return RC.GetStr("RES_TOK_8317"); } }

        /// <summary>
        /// 表公式解析
        /// </summary>
        [NotNull]
        public static String RES_TOK_8318 { get { return RC.GetStr("RES_TOK_8318"); } }

        /// <summary>
        /// 表公式列表
        /// </summary>
        [NotNull]
        public static String RES_TOK_8319 { get { return RC.GetStr("RES_TOK_8319"); } }

        /// <summary>
        /// 新建
        /// </summary>
        [NotNull]
        public static String RES_TOK_832 { get { return RC.GetStr("RES_TOK_832"); } }

        /// <summary>
        /// 创建表公式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8320 { get { return RC.GetStr("RES_TOK_8320"); } }

        /// <summary>
        /// 修改表公式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8321 { get { return RC.GetStr("RES_TOK_8321"); } }

        /// <summary>
        /// 删除表公式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8322 { get { return RC.GetStr("RES_TOK_8322"); } }

        /// <summary>
        /// 查看表公式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8323 { get { return RC.GetStr("RES_TOK_8323"); } }

        /// <summary>
        /// 表公式sql
        /// </summary>
        [NotNull]
        public static String RES_TOK_8324 { get { return RC.GetStr("RES_TOK_8324"); } }

        /// <summary>
        /// 格式刷
        /// </summary>
        [NotNull]
        public static String RES_TOK_8325 { get { return RC.GetStr("RES_TOK_8325"); } }

        /// <summary>
        /// 统一设施
        /// </summary>
        [NotNull]
        public static String RES_TOK_8326 { get { return RC.GetStr("RES_TOK_8326"); } }

        /// <summary>
        /// 统一小数位
        /// </summary>
        [NotNull]
        public static String RES_TOK_8327 { get { return RC.GetStr("RES_TOK_8327"); } }

        /// <summary>
        /// 统一千分位
        /// </summary>
        [NotNull]
        public static String RES_TOK_8328 { get { return RC.GetStr("RES_TOK_8328"); } }

        /// <summary>
        /// 报表属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8329 { get { return RC.GetStr("RES_TOK_8329"); } }

        /// <summary>
        /// 插入
        /// </summary>
        [NotNull]
        public static String RES_TOK_833 { get { return RC.GetStr("RES_TOK_833"); } }

        /// <summary>
        /// 幅面标注
        /// </summary>
        [NotNull]
        public static String RES_TOK_8330 { get { return RC.GetStr("RES_TOK_8330"); } }

        /// <summary>
        /// 外边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8331 { get { return RC.GetStr("RES_TOK_8331"); } }

        /// <summary>
        /// 内边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8332 { get { return RC.GetStr("RES_TOK_8332"); } }

        /// <summary>
        /// 所有边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8333 { get { return RC.GetStr("RES_TOK_8333"); } }

        /// <summary>
        /// 顶部边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8334 { get { return RC.GetStr("RES_TOK_8334"); } }

        /// <summary>
        /// 底部边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8335 { get { return RC.GetStr("RES_TOK_8335"); } }

        /// <summary>
        /// 左边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8336 { get { return RC.GetStr("RES_TOK_8336"); } }

        /// <summary>
        /// 无边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8337 { get { return RC.GetStr("RES_TOK_8337"); } }

        /// <summary>
        /// 报表视图
        /// </summary>
        [NotNull]
        public static String RES_TOK_8338 { get { return RC.GetStr("RES_TOK_8338"); } }

        /// <summary>
        /// 打印属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8339 { get { return RC.GetStr("RES_TOK_8339"); } }

        /// <summary>
        /// 属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_834 { get { return RC.GetStr("RES_TOK_834"); } }

        /// <summary>
        /// 附加页EXCEL数据格式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8340 { get { return RC.GetStr("RES_TOK_8340"); } }

        /// <summary>
        /// 附加页EXCEL数据类型
        /// </summary>
        [NotNull]
        public static String RES_TOK_8341 { get { return RC.GetStr("RES_TOK_8341"); } }

        /// <summary>
        /// 取值扫描模式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8342 { get { return RC.GetStr("RES_TOK_8342"); } }

        /// <summary>
        /// 单元格扫描模式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8343 { get { return RC.GetStr("RES_TOK_8343"); } }

        /// <summary>
        /// 数据编号
        /// </summary>
        [NotNull]
        public static String RES_TOK_8344 { get { return RC.GetStr("RES_TOK_8344"); } }

        /// <summary>
        /// 数据类型
        /// </summary>
        [NotNull]
        public static String RES_TOK_8345 { get { return RC.GetStr("RES_TOK_8345"); } }

        /// <summary>
        /// 数据描述
        /// </summary>
        [NotNull]
        public static String RES_TOK_8346 { get { return RC.GetStr("RES_TOK_8346"); } }

        /// <summary>
        /// 数据公式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8347 { get { return RC.GetStr("RES_TOK_8347"); } }

        /// <summary>
        /// 数据属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8348 { get { return RC.GetStr("RES_TOK_8348"); } }

        /// <summary>
        /// 设置数据类型属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8349 { get { return RC.GetStr("RES_TOK_8349"); } }

        /// <summary>
        /// 表格样式
        /// </summary>
        [NotNull]
        public static String RES_TOK_835 { get { return RC.GetStr("RES_TOK_835"); } }

        /// <summary>
        /// 数据转换
        /// </summary>
        [NotNull]
        public static String RES_TOK_8350 { get { return RC.GetStr("RES_TOK_8350"); } }

        /// <summary>
        /// 拆分方向
        /// </summary>
        [NotNull]
        public static String RES_TOK_8351 { get { return RC.GetStr("RES_TOK_8351"); } }

        /// <summary>
        /// 输出页面编号
        /// </summary>
        [NotNull]
        public static String RES_TOK_8352 { get { return RC.GetStr("RES_TOK_8352"); } }

        /// <summary>
        /// 取值模式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8353 { get { return RC.GetStr("RES_TOK_8353"); } }

        /// <summary>
        /// 字段值数据分页属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8354 { get { return RC.GetStr("RES_TOK_8354"); } }

        /// <summary>
        /// 数值类型属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8355 { get { return RC.GetStr("RES_TOK_8355"); } }

        /// <summary>
        /// 静态文本属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8356 { get { return RC.GetStr("RES_TOK_8356"); } }

        /// <summary>
        /// 字段编码
        /// </summary>
        [NotNull]
        public static String RES_TOK_8357 { get { return RC.GetStr("RES_TOK_8357"); } }

        /// <summary>
        /// 报告文本属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8358 { get { return RC.GetStr("RES_TOK_8358"); } }

        /// <summary>
        /// ID
        /// </summary>
        [NotNull]
        public static String RES_TOK_8359 { get { return RC.GetStr("RES_TOK_8359"); } }

        /// <summary>
        /// 插入行
        /// </summary>
        [NotNull]
        public static String RES_TOK_836 { get { return RC.GetStr("RES_TOK_836"); } }

        /// <summary>
        /// 审批人ID
        /// </summary>
        [NotNull]
        public static String RES_TOK_8360 { get { return RC.GetStr("RES_TOK_8360"); } }

        /// <summary>
        /// 报表类型编号
        /// </summary>
        [NotNull]
        public static String RES_TOK_8361 { get { return RC.GetStr("RES_TOK_8361"); } }

        /// <summary>
        /// 报表模板编号
        /// </summary>
        [NotNull]
        public static String RES_TOK_8362 { get { return RC.GetStr("RES_TOK_8362"); } }

        /// <summary>
        /// 纸张方向
        /// </summary>
        [NotNull]
        public static String RES_TOK_8363 { get { return RC.GetStr("RES_TOK_8363"); } }

        /// <summary>
        /// 纸张大小
        /// </summary>
        [NotNull]
        public static String RES_TOK_8364 { get { return RC.GetStr("RES_TOK_8364"); } }

        /// <summary>
        /// 图片ID
        /// </summary>
        [NotNull]
        public static String RES_TOK_8365 { get { return RC.GetStr("RES_TOK_8365"); } }

        /// <summary>
        /// 页面编号
        /// </summary>
        [NotNull]
        public static String RES_TOK_8366 { get { return RC.GetStr("RES_TOK_8366"); } }

        /// <summary>
        /// 页码方向
        /// </summary>
        [NotNull]
        public static String RES_TOK_8367 { get { return RC.GetStr("RES_TOK_8367"); } }

        /// <summary>
        /// 转换ID
        /// </summary>
        [NotNull]
        public static String RES_TOK_8368 { get { return RC.GetStr("RES_TOK_8368"); } }

        /// <summary>
        /// 纵向页数
        /// </summary>
        [NotNull]
        public static String RES_TOK_8369 { get { return RC.GetStr("RES_TOK_8369"); } }

        /// <summary>
        /// 右键菜单
        /// </summary>
        [NotNull]
        public static String RES_TOK_837 { get { return RC.GetStr("RES_TOK_837"); } }

        /// <summary>
        /// 拆分原则
        /// </summary>
        [NotNull]
        public static String RES_TOK_8370 { get { return RC.GetStr("RES_TOK_8370"); } }

        /// <summary>
        /// 形状边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8371 { get { return RC.GetStr("RES_TOK_8371"); } }

        /// <summary>
        /// 形状样式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8372 { get { return RC.GetStr("RES_TOK_8372"); } }

        /// <summary>
        /// 形状类型
        /// </summary>
        [NotNull]
        public static String RES_TOK_8373 { get { return RC.GetStr("RES_TOK_8373"); } }

        /// <summary>
        /// 控件类型
        /// </summary>
        [NotNull]
        public static String RES_TOK_8374 { get { return RC.GetStr("RES_TOK_8374"); } }

        /// <summary>
        /// 水平布局方式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8375 { get { return RC.GetStr("RES_TOK_8375"); } }

        /// <summary>
        /// 垂直布局方式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8376 { get { return RC.GetStr("RES_TOK_8376"); } }

        /// <summary>
        /// 延伸方式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8377 { get { return RC.GetStr("RES_TOK_8377"); } }

        /// <summary>
        /// 输出有效性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8378 { get { return RC.GetStr("RES_TOK_8378"); } }

        /// <summary>
        /// 分页有效性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8379 { get { return RC.GetStr("RES_TOK_8379"); } }

        /// <summary>
        /// 侧面
        /// </summary>
        [NotNull]
        public static String RES_TOK_838 { get { return RC.GetStr("RES_TOK_838"); } }

        /// <summary>
        /// 汇总类型
        /// </summary>
        [NotNull]
        public static String RES_TOK_8380 { get { return RC.GetStr("RES_TOK_8380"); } }

        /// <summary>
        /// 加粗
        /// </summary>
        [NotNull]
        public static String RES_TOK_8381 { get { return RC.GetStr("RES_TOK_8381"); } }

        /// <summary>
        /// 倾斜
        /// </summary>
        [NotNull]
        public static String RES_TOK_8382 { get { return RC.GetStr("RES_TOK_8382"); } }

        /// <summary>
        /// 下划线
        /// </summary>
        [NotNull]
        public static String RES_TOK_8383 { get { return RC.GetStr("RES_TOK_8383"); } }

        /// <summary>
        /// 图片
        /// </summary>
        [NotNull]
        public static String RES_TOK_8384 { get { return RC.GetStr("RES_TOK_8384"); } }

        /// <summary>
        /// 字体
        /// </summary>
        [NotNull]
        public static String RES_TOK_8385 { get { return RC.GetStr("RES_TOK_8385"); } }

        /// <summary>
        /// 字体样式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8386 { get { return RC.GetStr("RES_TOK_8386"); } }

        /// <summary>
        /// 字体大小
        /// </summary>
        [NotNull]
        public static String RES_TOK_8387 { get { return RC.GetStr("RES_TOK_8387"); } }

        /// <summary>
        /// 对齐方式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8388 { get { return RC.GetStr("RES_TOK_8388"); } }

        /// <summary>
        /// 框线
        /// </summary>
        [NotNull]
        public static String RES_TOK_8389 { get { return RC.GetStr("RES_TOK_8389"); } }

        /// <summary>
        /// 合并
        /// </summary>
        [NotNull]
        public static String RES_TOK_839 { get { return RC.GetStr("RES_TOK_839"); } }

        /// <summary>
        /// 千分位
        /// </summary>
        [NotNull]
        public static String RES_TOK_8390 { get { return RC.GetStr("RES_TOK_8390"); } }

        /// <summary>
        /// 小数位
        /// </summary>
        [NotNull]
        public static String RES_TOK_8391 { get { return RC.GetStr("RES_TOK_8391"); } }

        /// <summary>
        /// 千分位位置
        /// </summary>
        [NotNull]
        public static String RES_TOK_8392 { get { return RC.GetStr("RES_TOK_8392"); } }

        /// <summary>
        /// 缩小字体填充
        /// </summary>
        [NotNull]
        public static String RES_TOK_8393 { get { return RC.GetStr("RES_TOK_8393"); } }

        /// <summary>
        /// 打印重复表头表尾
        /// </summary>
        [NotNull]
        public static String RES_TOK_8394 { get { return RC.GetStr("RES_TOK_8394"); } }

        /// <summary>
        /// 附加页
        /// </summary>
        [NotNull]
        public static String RES_TOK_8395 { get { return RC.GetStr("RES_TOK_8395"); } }

        /// <summary>
        /// 微小变化
        /// </summary>
        [NotNull]
        public static String RES_TOK_8396 { get { return RC.GetStr("RES_TOK_8396"); } }

        /// <summary>
        /// 原始数据维度
        /// </summary>
        [NotNull]
        public static String RES_TOK_8397 { get { return RC.GetStr("RES_TOK_8397"); } }

        /// <summary>
        /// 内边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8398 { get { return RC.GetStr("RES_TOK_8398"); } }

        /// <summary>
        /// 外边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8399 { get { return RC.GetStr("RES_TOK_8399"); } }

        /// <summary>
        /// 删除
        /// </summary>
        [NotNull]
        public static String RES_TOK_84 { get { return RC.GetStr("RES_TOK_84"); } }

        /// <summary>
        /// 左边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_840 { get { return RC.GetStr("RES_TOK_840"); } }

        /// <summary>
        /// 右边框
        /// </summary>
        [NotNull]
        public static String RES_TOK_8400 { get { return RC.GetStr("RES_TOK_8400"); } }

        /// <summary>
        /// 不转换
        /// </summary>
        [NotNull]
        public static String RES_TOK_8401 { get { return RC.GetStr("RES_TOK_8401"); } }

        /// <summary>
        /// 添加新行
        /// </summary>
        [NotNull]
        public static String RES_TOK_8402 { get { return RC.GetStr("RES_TOK_8402"); } }

        /// <summary>
        /// 图片宽比例
        /// </summary>
        [NotNull]
        public static String RES_TOK_8403 { get { return RC.GetStr("RES_TOK_8403"); } }

        /// <summary>
        /// 报告属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8404 { get { return RC.GetStr("RES_TOK_8404"); } }

        /// <summary>
        /// 报表图片属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8405 { get { return RC.GetStr("RES_TOK_8405"); } }

        /// <summary>
        /// 报表数据转换属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8406 { get { return RC.GetStr("RES_TOK_8406"); } }

        /// <summary>
        /// 报表数据维度属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8407 { get { return RC.GetStr("RES_TOK_8407"); } }

        /// <summary>
        /// 报表样式基本属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8408 { get { return RC.GetStr("RES_TOK_8408"); } }

        /// <summary>
        /// 内部排序方式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8409 { get { return RC.GetStr("RES_TOK_8409"); } }

        /// <summary>
        /// 删除行
        /// </summary>
        [NotNull]
        public static String RES_TOK_841 { get { return RC.GetStr("RES_TOK_841"); } }

        /// <summary>
        /// 扫描状态
        /// </summary>
        [NotNull]
        public static String RES_TOK_8410 { get { return RC.GetStr("RES_TOK_8410"); } }

        /// <summary>
        /// 样式表属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8411 { get { return RC.GetStr("RES_TOK_8411"); } }

        /// <summary>
        /// 文本属性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8412 { get { return RC.GetStr("RES_TOK_8412"); } }

        /// <summary>
        /// 纵向顺序页数
        /// </summary>
        [NotNull]
        public static String RES_TOK_8413 { get { return RC.GetStr("RES_TOK_8413"); } }

        /// <summary>
        /// 报表日志服务
        /// </summary>
        [NotNull]
        public static String RES_TOK_8414 { get { return RC.GetStr("RES_TOK_8414"); } }

        /// <summary>
        /// 附加页关联数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8415 { get { return RC.GetStr("RES_TOK_8415"); } }

        /// <summary>
        /// 水平合并
        /// </summary>
        [NotNull]
        public static String RES_TOK_8416 { get { return RC.GetStr("RES_TOK_8416"); } }

        /// <summary>
        /// 纵向合并
        /// </summary>
        [NotNull]
        public static String RES_TOK_8417 { get { return RC.GetStr("RES_TOK_8417"); } }

        /// <summary>
        /// 合并行
        /// </summary>
        [NotNull]
        public static String RES_TOK_8418 { get { return RC.GetStr("RES_TOK_8418"); } }

        /// <summary>
        /// 合并列
        /// </summary>
        [NotNull]
        public static String RES_TOK_8419 { get { return RC.GetStr("RES_TOK_8419"); } }

        /// <summary>
        /// 插入列
        /// </summary>
        [NotNull]
        public static String RES_TOK_842 { get { return RC.GetStr("RES_TOK_842"); } }

        /// <summary>
        /// 添加新列
        /// </summary>
        [NotNull]
        public static String RES_TOK_8420 { get { return RC.GetStr("RES_TOK_8420"); } }

        /// <summary>
        /// 期号
        /// </summary>
        [NotNull]
        public static String RES_TOK_8421 { get { return RC.GetStr("RES_TOK_8421"); } }

        /// <summary>
        /// 期号信息
        /// </summary>
        [NotNull]
        public static String RES_TOK_8422 { get { return RC.GetStr("RES_TOK_8422"); } }

        /// <summary>
        /// 耗时
        /// </summary>
        [NotNull]
        public static String RES_TOK_8423 { get { return RC.GetStr("RES_TOK_8423"); } }

        /// <summary>
        /// 耗时统计明细信息
        /// </summary>
        [NotNull]
        public static String RES_TOK_8424 { get { return RC.GetStr("RES_TOK_8424"); } }

        /// <summary>
        /// 根据SQL模板生成带参数的完整SQL
        /// </summary>
        [NotNull]
        public static String RES_TOK_8425 { get { return RC.GetStr("RES_TOK_8425"); } }

        /// <summary>
        /// 模板名称
        /// </summary>
        [NotNull]
        public static String RES_TOK_8426 { get { return RC.GetStr("RES_TOK_8426"); } }

        /// <summary>
        /// 模板SQL明细
        /// </summary>
        [NotNull]
        public static String RES_TOK_8427 { get { return RC.GetStr("RES_TOK_8427"); } }

        /// <summary>
        /// 输出SQL明细
        /// </summary>
        [NotNull]
        public static String RES_TOK_8428 { get { return RC.GetStr("RES_TOK_8428"); } }

        /// <summary>
        /// 遗留信息明细
        /// </summary>
        [NotNull]
        public static String RES_TOK_8429 { get { return RC.GetStr("RES_TOK_8429"); } }

        /// <summary>
        /// 合并列
        /// </summary>
        [NotNull]
        public static String RES_TOK_843 { get { return RC.GetStr("RES_TOK_843"); } }

        /// <summary>
        /// 服务端数据清理管理
        /// </summary>
        [NotNull]
        public static String RES_TOK_8430 { get { return RC.GetStr("RES_TOK_8430"); } }

        /// <summary>
        /// 打开Tab页
        /// </summary>
        [NotNull]
        public static String RES_TOK_8431 { get { return RC.GetStr("RES_TOK_8431"); } }

        /// <summary>
        /// 输入参数
        /// </summary>
        [NotNull]
        public static String RES_TOK_8432 { get { return RC.GetStr("RES_TOK_8432"); } }

        /// <summary>
        /// ExecuteUpdate
        /// </summary>
        [NotNull]
        public static String RES_TOK_8433 { get { return RC.GetStr("RES_TOK_8433"); } }

        /// <summary>
        /// 执行XSCMethod.ClrData方法
        /// </summary>
        [NotNull]
        public static String RES_TOK_8434 { get { return RC.GetStr("RES_TOK_8434"); } }

        /// <summary>
        /// 修改行
        /// </summary>
        [NotNull]
        public static String RES_TOK_8435 { get { return RC.GetStr("RES_TOK_8435"); } }

        /// <summary>
        /// 编辑行
        /// </summary>
        [NotNull]
        public static String RES_TOK_8436 { get { return RC.GetStr("RES_TOK_8436"); } }

        /// <summary>
        /// 名称定义
        /// </summary>
        [NotNull]
        public static String RES_TOK_8437 { get { return RC.GetStr("RES_TOK_8437"); } }

        /// <summary>
        /// 优先级
        /// </summary>
        [NotNull]
        public static String RES_TOK_8438 { get { return RC.GetStr("RES_TOK_8438"); } }

        /// <summary>
        /// SQL语句
        /// </summary>
        [NotNull]
        public static String RES_TOK_8439 { get { return RC.GetStr("RES_TOK_8439"); } }

        /// <summary>
        /// 绑定度量
        /// </summary>
        [NotNull]
        public static String RES_TOK_844 { get { return RC.GetStr("RES_TOK_844"); } }

        /// <summary>
        /// 默认明细SQL定义
        /// </summary>
        [NotNull]
        public static String RES_TOK_8440 { get { return RC.GetStr("RES_TOK_8440"); } }

        /// <summary>
        /// 默认查询语句
        /// </summary>
        [NotNull]
        public static String RES_TOK_8441 { get { return RC.GetStr("RES_TOK_8441"); } }

        /// <summary>
        /// 默认传入数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8442 { get { return RC.GetStr("RES_TOK_8442"); } }

        /// <summary>
        /// 附加传输道数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8443 { get { return RC.GetStr("RES_TOK_8443"); } }

        /// <summary>
        /// 描述
        /// </summary>
        [NotNull]
        public static String RES_TOK_8444 { get { return RC.GetStr("RES_TOK_8444"); } }

        /// <summary>
        /// 收到的数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8445 { get { return RC.GetStr("RES_TOK_8445"); } }

        /// <summary>
        /// 输出的数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8446 { get { return RC.GetStr("RES_TOK_8446"); } }

        /// <summary>
        /// 模板使用功能明细
        /// </summary>
        [NotNull]
        public static String RES_TOK_8447 { get { return RC.GetStr("RES_TOK_8447"); } }

        /// <summary>
        /// 服务名称
        /// </summary>
        [NotNull]
        public static String RES_TOK_8448 { get { return RC.GetStr("RES_TOK_8448"); } }

        /// <summary>
        /// 维度
        /// </summary>
        [NotNull]
        public static String RES_TOK_8449 { get { return RC.GetStr("RES_TOK_8449"); } }

        /// <summary>
        /// 度量
        /// </summary>
        [NotNull]
        public static String RES_TOK_845 { get { return RC.GetStr("RES_TOK_845"); } }

        /// <summary>
        /// 参数功能
        /// </summary>
        [NotNull]
        public static String RES_TOK_8450 { get { return RC.GetStr("RES_TOK_8450"); } }

        /// <summary>
        /// 工作流功能
        /// </summary>
        [NotNull]
        public static String RES_TOK_8451 { get { return RC.GetStr("RES_TOK_8451"); } }

        /// <summary>
        /// 报告功能
        /// </summary>
        [NotNull]
        public static String RES_TOK_8452 { get { return RC.GetStr("RES_TOK_8452"); } }

        /// <summary>
        /// 数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8453 { get { return RC.GetStr("RES_TOK_8453"); } }

        /// <summary>
        /// 模型版本
        /// </summary>
        [NotNull]
        public static String RES_TOK_8454 { get { return RC.GetStr("RES_TOK_8454"); } }

        /// <summary>
        /// 工作流版本
        /// </summary>
        [NotNull]
        public static String RES_TOK_8455 { get { return RC.GetStr("RES_TOK_8455"); } }

        /// <summary>
        /// 服务版本
        /// </summary>
        [NotNull]
        public static String RES_TOK_8456 { get { return RC.GetStr("RES_TOK_8456"); } }

        /// <summary>
        /// 引用模板数量
        /// </summary>
        [NotNull]
        public static String RES_TOK_8457 { get { return RC.GetStr("RES_TOK_8457"); } }

        /// <summary>
        /// 下载次数
        /// </summary>
        [NotNull]
        public static String RES_TOK_8458 { get { return RC.GetStr("RES_TOK_8458"); } }

        /// <summary>
        /// AccessToken
        /// </summary>
        [NotNull]
        public static String RES_TOK_8459 { get { return RC.GetStr("RES_TOK_8459"); } }

        /// <summary>
        /// 报表编号
        /// </summary>
        [NotNull]
        public static String RES_TOK_846 { get { return RC.GetStr("RES_TOK_846"); } }

        /// <summary>
        /// 刷新菜单缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8460 { get { return RC.GetStr("RES_TOK_8460"); } }

        /// <summary>
        /// 刷新外部数据源
        /// </summary>
        [NotNull]
        public static String RES_TOK_8461 { get { return RC.GetStr("RES_TOK_8461"); } }

        /// <summary>
        /// 刷新数据模型缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8462 { get { return RC.GetStr("RES_TOK_8462"); } }

        /// <summary>
        /// 刷新报表属性缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8463 { get { return RC.GetStr("RES_TOK_8463"); } }

        /// <summary>
        /// 刷新报表编码缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8464 { get { return RC.GetStr("RES_TOK_8464"); } }

        /// <summary>
        /// 刷新参数缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8465 { get { return RC.GetStr("RES_TOK_8465"); } }

        /// <summary>
        /// 屬性
        /// </summary>
        [NotNull]
        public static String RES_TOK_8466 { get { return RC.GetStr("RES_TOK_8466"); } }

        /// <summary>
        /// 操作系统
        /// </summary>
        [NotNull]
        public static String RES_TOK_8467 { get { return RC.GetStr("RES_TOK_8467"); } }

        /// <summary>
        /// 启动时间
        /// </summary>
        [NotNull]
        public static String RES_TOK_8468 { get { return RC.GetStr("RES_TOK_8468"); } }

        /// <summary>
        /// 服务器名称
        /// </summary>
        [NotNull]
        public static String RES_TOK_8469 { get { return RC.GetStr("RES_TOK_8469"); } }

        /// <summary>
        /// 下级
        /// </summary>
        [NotNull]
        public static String RES_TOK_847 { get { return RC.GetStr("RES_TOK_847"); } }

        /// <summary>
        /// 名称定义参数
        /// </summary>
        [NotNull]
        public static String RES_TOK_8470 { get { return RC.GetStr("RES_TOK_8470"); } }

        /// <summary>
        /// SQL内容
        /// </summary>
        [NotNull]
        public static String RES_TOK_8471 { get { return RC.GetStr("RES_TOK_8471"); } }

        /// <summary>
        /// 必填参数
        /// </summary>
        [NotNull]
        public static String RES_TOK_8472 { get { return RC.GetStr("RES_TOK_8472"); } }

        /// <summary>
        /// 刷新默认SQL定义缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8473 { get { return RC.GetStr("RES_TOK_8473"); } }

        /// <summary>
        /// 请求数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8474 { get { return RC.GetStr("RES_TOK_8474"); } }

        /// <summary>
        /// 输入
        /// </summary>
        [NotNull]
        public static String RES_TOK_8475 { get { return RC.GetStr("RES_TOK_8475"); } }

        /// <summary>
        /// 限制次数
        /// </summary>
        [NotNull]
        public static String RES_TOK_8476 { get { return RC.GetStr("RES_TOK_8476"); } }

        /// <summary>
        /// 传输道数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8477 { get { return RC.GetStr("RES_TOK_8477"); } }

        /// <summary>
        /// 请求时间
        /// </summary>
        [NotNull]
        public static String RES_TOK_8478 { get { return RC.GetStr("RES_TOK_8478"); } }

        /// <summary>
        /// 传入数据
        /// </summary>
        [NotNull]
        public static String RES_TOK_8479 { get { return RC.GetStr("RES_TOK_8479"); } }

        /// <summary>
        /// 移除SQL参数集合缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_848 { get { return RC.GetStr("RES_TOK_848"); } }

        /// <summary>
        /// 重命名
        /// </summary>
        [NotNull]
        public static String RES_TOK_8480 { get { return RC.GetStr("RES_TOK_8480"); } }

        /// <summary>
        /// 模板快捷操作
        /// </summary>
        [NotNull]
        public static String RES_TOK_8481 { get { return RC.GetStr("RES_TOK_8481"); } }

        /// <summary>
        /// 操作方式
        /// </summary>
        [NotNull]
        public static String RES_TOK_8482 { get { return RC.GetStr("RES_TOK_8482"); } }

        /// <summary>
        /// 刷新SQL模板公式操作符缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8483 { get { return RC.GetStr("RES_TOK_8483"); } }

        /// <summary>
        /// 刷新传输道脚本缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8484 { get { return RC.GetStr("RES_TOK_8484"); } }

        /// <summary>
        /// 刷新外部应用程序缓存
        /// </summary>
        [NotNull]
        public static String RES_TOK_8485 { get { return RC.GetStr("RES_TOK_8485"); } }

        /// <summary>
        /// 离线/在线
        /// </summary>
        [NotNull]
        public static String RES_TOK_8486 { get { return RC.GetStr("RES_TOK_8486"); } }
    }
}
